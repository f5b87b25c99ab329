/*
 * Holds one description keyed by IdFinalidadeProdutos, with no links.
 */
namespace DraleRio.Models
{
    public class FinalidadeProdutos
    {
        public int IdFinalidadeProdutos { get; set; }
        public string Descricao { get; set; }
    }
}
