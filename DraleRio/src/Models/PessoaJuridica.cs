/*
 * Row keyed by IdPessoaJuridica, paired with its Pessoa; Cnpj is a long?, so it drops leading
 * zeros.
 */
namespace DraleRio.Models
{
    public class PessoaJuridica
    {
        public int IdPessoaJuridica { get; set; }
        public long? Cnpj { get; set; }
        public string NomeFantasia { get; set; }
        public string PessoaContato { get; set; }

        public Pessoa IdPessoaJuridicaNavigation { get; set; }
    }
}
