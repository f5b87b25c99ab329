/*
 * Named record with three optional decimal rates, Taxa1 to Taxa3, each nullable on its own.
 */
namespace DraleRio.Models
{
    public class Bairros
    {
        public int IdBairros { get; set; }
        public string Nome { get; set; }
        public decimal? Taxa1 { get; set; }
        public decimal? Taxa2 { get; set; }
        public decimal? Taxa3 { get; set; }
    }
}
