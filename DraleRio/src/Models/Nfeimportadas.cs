/*
 * Row with an optional IdNfe, a plain int without navigation, and an optional device.
 */
namespace DraleRio.Models
{
    public class Nfeimportadas
    {
        public int IdNfeimportadas { get; set; }
        public int? IdNfe { get; set; }
        public int? IdDevices { get; set; }

        public Devices IdDevicesNavigation { get; set; }
    }
}
