/*
 * Holds an item row whose device link may be null.
 */
namespace DraleRio.Models
{
    public class ItensEntradaSaida
    {
        public int IdItensEntradaSaida { get; set; }
        public int? IdDevices { get; set; }

        public Devices IdDevicesNavigation { get; set; }
    }
}
