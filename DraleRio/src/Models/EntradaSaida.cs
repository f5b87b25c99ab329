/*
 * Holds an entry row whose device link is optional, since IdDevices is nullable.
 */
namespace DraleRio.Models
{
    public class EntradaSaida
    {
        public int IdEntradaSaida { get; set; }
        public int? IdDevices { get; set; }

        public Devices IdDevicesNavigation { get; set; }
    }
}
