/*
 * Image row of a required IdProdutosBase with a Padrao flag.
 */
namespace DraleRio.Models
{
    public class ProdutosImagens
    {
        public int IdProdutosImagens { get; set; }
        public int IdProdutosBase { get; set; }
        public bool Padrao { get; set; }
    }
}
