/*
 * Row whose key IdPessoaFisica pairs with its Pessoa navigation. Cpf and Rg are long?, so
 * 01234567890 is held as 1234567890.
 */
using System;

namespace DraleRio.Models
{
    public class PessoaFisica
    {
        public int IdPessoaFisica { get; set; }
        public long? Cpf { get; set; }
        public DateTime? DataNascimento { get; set; }
        public int? DiaNascimento { get; set; }
        public int? MesNascimento { get; set; }
        public long? Rg { get; set; }
        public int? CodigoSexo { get; set; }

        public Pessoa IdPessoaFisicaNavigation { get; set; }
    }
}
