/*
 * Type row with only its key. It lists FormaPagamento rows and NaturezaOperacaoNfe rows, whose
 * IdTipoContaCliente is optional, in two sets created empty.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class TipoContaCliente
    {
        public TipoContaCliente()
        {
            FormaPagamento = new HashSet<FormaPagamento>();
            NaturezaOperacaoNfe = new HashSet<NaturezaOperacaoNfe>();
        }

        public int IdTipoContaCliente { get; set; }

        public ICollection<FormaPagamento> FormaPagamento { get; set; }
        public ICollection<NaturezaOperacaoNfe> NaturezaOperacaoNfe { get; set; }
    }
}
