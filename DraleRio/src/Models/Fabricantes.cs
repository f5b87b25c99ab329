/*
 * Holds a description with its CorFonte and CorFundo colour strings, as Cores does.
 */
namespace DraleRio.Models
{
    public class Fabricantes
    {
        public int IdFabricantes { get; set; }
        public string Descricao { get; set; }
        public string CorFonte { get; set; }
        public string CorFundo { get; set; }
    }
}
