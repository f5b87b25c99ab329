/*
 * Row with two optional links, to Devolucoes and Devices, each null when not set.
 */
namespace DraleRio.Models
{
    public class PreVendas
    {
        public int IdPreVendas { get; set; }
        public int? IdDevolucoes { get; set; }
        public int? IdDevices { get; set; }

        public Devices IdDevicesNavigation { get; set; }
        public Devolucoes IdDevolucoesNavigation { get; set; }
    }
}
