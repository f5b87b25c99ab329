/*
 * Row whose only link is an optional device; a null IdDevices means none.
 */
namespace DraleRio.Models
{
    public class ServicosOrdemServico
    {
        public int IdServicosOrdemServico { get; set; }
        public int? IdDevices { get; set; }

        public Devices IdDevicesNavigation { get; set; }
    }
}
