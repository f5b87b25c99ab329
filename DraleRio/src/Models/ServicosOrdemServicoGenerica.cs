/*
 * Row whose only link is an optional device; it is null when unset.
 */
namespace DraleRio.Models
{
    public class ServicosOrdemServicoGenerica
    {
        public int IdServicosOrdemServicoGenerica { get; set; }
        public int? IdDevices { get; set; }

        public Devices IdDevicesNavigation { get; set; }
    }
}
