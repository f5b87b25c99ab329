/*
 * Video entry for a product base, with a description, an IdYouTube value and a nullable Padrao
 * flag, tied by IdProdutosBase to ProdutosBase.ProdutosVideos.
 */
namespace DraleRio.Models
{
    public class ProdutosVideos
    {
        public int IdProdutosVideos { get; set; }
        public string Descricao { get; set; }
        public string IdYouTube { get; set; }
        public int IdProdutosBase { get; set; }
        public bool? Padrao { get; set; }

        public  ProdutosBase IdProdutosBaseNavigation { get; set; }
    }
}
