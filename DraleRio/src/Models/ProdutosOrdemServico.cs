/*
 * Row whose only link is an optional device; it is null when unset.
 */
namespace DraleRio.Models
{
    public class ProdutosOrdemServico
    {
        public int IdProdutosOrdemServico { get; set; }
        public int? IdDevices { get; set; }

        public Devices IdDevicesNavigation { get; set; }
    }
}
