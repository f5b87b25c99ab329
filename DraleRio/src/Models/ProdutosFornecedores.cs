/*
 * Row with a required IdProdutos and no navigation property.
 */
namespace DraleRio.Models
{
    public class ProdutosFornecedores
    {
        public int IdProdutosFornecedores { get; set; }
        public int IdProdutos { get; set; }
    }
}
