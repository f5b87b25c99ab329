namespace DraleRio.Models
{
    public class ProdutosEstoque
    {
        public int IdProdutosEstoque { get; set; }
        public decimal EstoqueReservado { get; set; }
        public decimal Estoque { get; set; }
        public decimal EstoqueFiscal { get; set; }

        public Produtos IdProdutosEstoqueNavigation { get; set; }
    }
}
