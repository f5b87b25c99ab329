/*
 * Holds one item line of the DinheiroCupomControle row given by IdDinheiroCupomControle.
 */
namespace DraleRio.Models
{
    public class ItensDinheiroCupomControle
    {
        public int IdItensDinheiroCupomControle { get; set; }
        public int IdDinheiroCupomControle { get; set; }

        public DinheiroCupomControle IdDinheiroCupomControleNavigation { get; set; }
    }
}
