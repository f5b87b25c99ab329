/*
 * Image row of a required IdPessoa with a Padrao flag.
 */
namespace DraleRio.Models
{
    public class PessoaImagens
    {
        public int IdPessoaImagens { get; set; }
        public int IdPessoa { get; set; }
        public bool Padrao { get; set; }
    }
}
