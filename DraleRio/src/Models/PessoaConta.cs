/*
 * Account row of a required Pessoa, with an opening date, an optional closing date and three
 * decimal totals. Its MovimentoContaPessoa entries start as an empty set.
 */
using System;
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class PessoaConta
    {
        public PessoaConta()
        {
            MovimentoContaPessoa = new HashSet<MovimentoContaPessoa>();
        }

        public int IdPessoaConta { get; set; }
        public int IdPessoa { get; set; }
        public DateTime DataAbertura { get; set; }
        public DateTime? DataFechamento { get; set; }
        public decimal TotalDebitos { get; set; }
        public decimal TotalCreditos { get; set; }
        /// <summary>
        /// Stored value; nothing in this class derives it from TotalDebitos and TotalCreditos.
        /// </summary>
        public decimal Saldo { get; set; }

        public Pessoa IdPessoaNavigation { get; set; }
        public ICollection<MovimentoContaPessoa> MovimentoContaPessoa { get; set; }
    }
}
