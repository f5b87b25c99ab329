/*
 * Row whose only link is an optional device; a null IdDevices means none.
 */
namespace DraleRio.Models
{
    public class SolucoesOrdemServicoGenerica
    {
        public int IdSolucoesOrdemServicoGenerica { get; set; }
        public int? IdDevices { get; set; }

        public Devices IdDevicesNavigation { get; set; }
    }
}
