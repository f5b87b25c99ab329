/*
 * Tracks one file entry for a PontoVenda: an Arquivo string, an Md5 string and an optional Checar
 * flag.
 */
namespace DraleRio.Models
{
    public class ArquivosPontoVenda
    {
        public int IdArquivosPontoVenda { get; set; }
        public string Arquivo { get; set; }
        public string Md5 { get; set; }
        public bool? Checar { get; set; }
        public int IdPontoVenda { get; set; }

        public PontoVenda IdPontoVendaNavigation { get; set; }
    }
}
