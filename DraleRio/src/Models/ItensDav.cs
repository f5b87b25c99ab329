/*
 * Holds one Dav item; IdDav is a long, unlike the int keys used elsewhere.
 */
namespace DraleRio.Models
{
    public class ItensDav
    {
        public int IdItensDav { get; set; }
        public long IdDav { get; set; }
        public int? IdDevices { get; set; }

        public Dav IdDavNavigation { get; set; }
        public Devices IdDevicesNavigation { get; set; }
    }
}
