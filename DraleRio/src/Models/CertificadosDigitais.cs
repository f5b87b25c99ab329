/*
 * Ties a digital certificate row to the Pessoa given by IdPessoa.
 */
namespace DraleRio.Models
{
    public class CertificadosDigitais
    {
        public int IdCertificadosDigitais { get; set; }
        public int IdPessoa { get; set; }

        public Pessoa IdPessoaNavigation { get; set; }
    }
}
