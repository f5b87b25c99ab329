/*
 * Row keyed by IdTransportadoras, paired with its Pessoa navigation.
 */
namespace DraleRio.Models
{
    public class Transportadoras
    {
        public int IdTransportadoras { get; set; }

        public Pessoa IdTransportadorasNavigation { get; set; }
    }
}
