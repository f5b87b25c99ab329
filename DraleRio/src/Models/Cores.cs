/*
 * Holds a description with its CorFonte and CorFundo colour strings.
 */
namespace DraleRio.Models
{
    public class Cores
    {
        public int IdCores { get; set; }
        public string Descricao { get; set; }
        public string CorFonte { get; set; }
        public string CorFundo { get; set; }
    }
}
