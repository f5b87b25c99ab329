/*
 * Row whose only link is an optional device, null when unset.
 */
namespace DraleRio.Models
{
    public class Transferencias
    {
        public int IdTransferencias { get; set; }
        public int? IdDevices { get; set; }

        public Devices IdDevicesNavigation { get; set; }
    }
}
