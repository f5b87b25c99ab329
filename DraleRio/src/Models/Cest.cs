/*
 * Holds a description for a Ncm and Cest1 pair, both kept as strings.
 */
namespace DraleRio.Models
{
    public class Cest
    {
        public int IdCest { get; set; }
        public string Ncm { get; set; }
        public string Cest1 { get; set; }
        public string Descricao { get; set; }
    }
}
