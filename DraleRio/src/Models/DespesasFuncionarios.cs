/*
 * Holds a DespesasFuncionarios row with a date, a total, a note, an operator string and two
 * non-nullable keys: IdCliente to Pessoa and IdSituacoesItens, both mapped with ClientSetNull. Its
 * item rows live in ItensDespesasFuncionarios, which starts empty.
 */
using System;
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class DespesasFuncionarios
    {
        public DespesasFuncionarios()
        {
            ItensDespesasFuncionarios = new HashSet<ItensDespesasFuncionarios>();
        }

        public int IdDespesasFuncionarios { get; set; }
        public DateTime Data { get; set; }
        public decimal Total { get; set; }
        public string Observacao { get; set; }
        public int IdCliente { get; set; }
        public string Operador { get; set; }
        public int IdSituacoesItens { get; set; }

        public Pessoa IdClienteNavigation { get; set; }
        public SituacoesItens IdSituacoesItensNavigation { get; set; }
        public ICollection<ItensDespesasFuncionarios> ItensDespesasFuncionarios { get; set; }
    }
}
