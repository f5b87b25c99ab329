/*
 * Records one event of the Animais row given by IdAnimais.
 */
namespace DraleRio.Models
{
    public class EventosAnimais
    {
        public int IdEventosAnimais { get; set; }
        public int IdAnimais { get; set; }

        public Animais IdAnimaisNavigation { get; set; }
    }
}
