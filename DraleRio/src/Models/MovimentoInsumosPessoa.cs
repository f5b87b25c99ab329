/*
 * Entry tied to one InsumosPessoa by a required, non-nullable IdInsumosPessoa.
 */
namespace DraleRio.Models
{
    public class MovimentoInsumosPessoa
    {
        public int IdMovimentoInsumosPessoa { get; set; }
        public int IdInsumosPessoa { get; set; }

        public InsumosPessoa IdInsumosPessoaNavigation { get; set; }
    }
}
