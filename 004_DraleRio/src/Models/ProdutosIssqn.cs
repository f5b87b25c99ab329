namespace DraleRio.Models
{
    public class ProdutosIssqn
    {
        public int IdProdutosIssqn { get; set; }
        public string CodigoTributacaoIssqn { get; set; }

        public TributacaoIssqn CodigoTributacaoIssqnNavigation { get; set; }
        public Produtos IdProdutosIssqnNavigation { get; set; }
    }
}
