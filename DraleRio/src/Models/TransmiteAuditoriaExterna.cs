/*
 * Row tied to one AuditoriaExterna through a required, non-nullable IdAuditoriaExterna.
 */
namespace DraleRio.Models
{
    public class TransmiteAuditoriaExterna
    {
        public int IdTransmiteAuditoriaExterna { get; set; }
        public int IdAuditoriaExterna { get; set; }

        public AuditoriaExterna IdAuditoriaExternaNavigation { get; set; }
    }
}
