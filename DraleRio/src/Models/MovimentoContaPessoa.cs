/*
 * Dated decimal entry that must belong to a PessoaConta, since IdPessoaConta is a non-null int. It
 * also has an optional Devolucoes link and a Credito flag.
 */
using System;

namespace DraleRio.Models
{
    public class MovimentoContaPessoa
    {
        public int IdMovimentoContaPessoa { get; set; }
        public int IdPessoaConta { get; set; }
        public DateTime DataMovimento { get; set; }
        public decimal Valor { get; set; }
        public bool Credito { get; set; }
        public int? IdDevolucoes { get; set; }

        public Devolucoes IdDevolucoesNavigation { get; set; }
        public PessoaConta IdPessoaContaNavigation { get; set; }
    }
}
