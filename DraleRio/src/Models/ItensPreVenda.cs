/*
 * Holds an item row with only a key and an optional device link.
 */
namespace DraleRio.Models
{
    public class ItensPreVenda
    {
        public int IdItensPreVenda { get; set; }
        public int? IdDevices { get; set; }

        public Devices IdDevicesNavigation { get; set; }
    }
}
