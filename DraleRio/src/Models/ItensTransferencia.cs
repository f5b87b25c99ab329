/*
 * Item row with one optional device link; a null IdDevices means no device.
 */
namespace DraleRio.Models
{
    public class ItensTransferencia
    {
        public int IdItensTransferencia { get; set; }
        public int? IdDevices { get; set; }

        public Devices IdDevicesNavigation { get; set; }
    }
}
