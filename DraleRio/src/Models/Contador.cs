/*
 * Links a Contador row to its Pessoa through IdContadorNavigation.
 */
namespace DraleRio.Models
{
    public class Contador
    {
        public int IdContador { get; set; }

        public Pessoa IdContadorNavigation { get; set; }
    }
}
