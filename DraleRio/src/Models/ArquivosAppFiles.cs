/*
 * One byte blob that belongs to a single ArquivosApp, linked by IdArquivosApp and its navigation
 * reference.
 */
namespace DraleRio.Models
{
    public class ArquivosAppFiles
    {
        public int IdArquivosAppFiles { get; set; }
        public int IdArquivosApp { get; set; }
        public byte[] Arquivo { get; set; }

        public ArquivosApp IdArquivosAppNavigation { get; set; }
    }
}
