namespace DraleRio.Models
{
    public class ProdutosVideos
    {
        public int IdProdutosVideos { get; set; }
        public int IdProdutosBase { get; set; }

        public ProdutosBase IdProdutosBaseNavigation { get; set; }
    }
}
