/*
 * Holds a join row between a DevolucoesProdutos line and a ProdutosSeriais row, both required,
 * plus an optional IdProdutos link to the product.
 */
namespace DraleRio.Models
{
    public class DevolucoesProdutosSeriais
    {
        public int IdDevolucoesProdutosSeriais { get; set; }
        public int IdDevolucoesProdutos { get; set; }
        public int IdProdutosSeriais { get; set; }
        public int? IdProdutos { get; set; }

        public DevolucoesProdutos IdDevolucoesProdutosNavigation { get; set; }
        public Produtos IdProdutosNavigation { get; set; }
        public ProdutosSeriais IdProdutosSeriaisNavigation { get; set; }
    }
}
