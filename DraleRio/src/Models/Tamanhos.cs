/*
 * Lookup row of a Descricao with CorFonte and CorFundo strings, like Marcas.
 */
namespace DraleRio.Models
{
    public class Tamanhos
    {
        public int IdTamanhos { get; set; }
        public string Descricao { get; set; }
        public string CorFonte { get; set; }
        public string CorFundo { get; set; }
    }
}
