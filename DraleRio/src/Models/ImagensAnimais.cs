/*
 * Records one image row of the Animais given by IdAnimais.
 */
namespace DraleRio.Models
{
    public class ImagensAnimais
    {
        public int IdImagensAnimais { get; set; }
        public int IdAnimais { get; set; }

        public Animais IdAnimaisNavigation { get; set; }
    }
}
