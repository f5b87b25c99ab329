/*
 * Lookup row holding a Descricao with CorFonte and CorFundo strings, like Marcas.
 */
namespace DraleRio.Models
{
    public class Modelos
    {
        public int IdModelos { get; set; }
        public string Descricao { get; set; }
        public string CorFonte { get; set; }
        public string CorFundo { get; set; }
    }
}
