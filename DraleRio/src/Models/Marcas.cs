/*
 * Lookup row holding a Descricao with its CorFonte and CorFundo strings.
 */
namespace DraleRio.Models
{
    public class Marcas
    {
        public int IdMarcas { get; set; }
        public string Descricao { get; set; }
        public string CorFonte { get; set; }
        public string CorFundo { get; set; }
    }
}
