/*
 * Holds one stored file as raw bytes with a name and description, attached to a single ContasPagar
 * through IdContasPagar and its navigation reference.
 */
namespace DraleRio.Models
{
    public class ArquivoContasPagar
    {
        public int IdArquivoEstoque { get; set; }
        public string Descricao { get; set; }
        public byte[] Arquivo { get; set; }
        public int IdContasPagar { get; set; }
        public string Nome { get; set; }

        public ContasPagar IdContasPagarNavigation { get; set; }
    }
}
