/*
 * Row whose only link is an optional device; it is null when unset.
 */
namespace DraleRio.Models
{
    public class SolucoesOrdemServico
    {
        public int IdSolucoesOrdemServico { get; set; }
        public int? IdDevices { get; set; }

        public Devices IdDevicesNavigation { get; set; }
    }
}
