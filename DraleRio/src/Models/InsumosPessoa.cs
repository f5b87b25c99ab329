/*
 * Keeps a balance account opened for one Pessoa, with Saldo and SaldoCredito as separate decimals,
 * and the movements recorded on it.
 */
using System;
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class InsumosPessoa
    {
        public InsumosPessoa()
        {
            MovimentoInsumosPessoa = new HashSet<MovimentoInsumosPessoa>();
        }

        public int IdInsumosPessoa { get; set; }
        public int IdPessoa { get; set; }
        /// <summary>
        /// Not nullable, so it holds DateTime.MinValue unless set.
        /// </summary>
        public DateTime DataAbertura { get; set; }
        public decimal Saldo { get; set; }
        public decimal SaldoCredito { get; set; }

        public Pessoa IdPessoaNavigation { get; set; }
        public ICollection<MovimentoInsumosPessoa> MovimentoInsumosPessoa { get; set; }
    }
}
