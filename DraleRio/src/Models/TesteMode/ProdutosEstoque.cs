/*
 * Stock record for one product, reached from Produtos.ProdutosEstoque and pointing back through
 * IdProdutosEstoqueNavigation. Each quantity has a matching Antes field, and nothing here fills
 * the Antes values when the current ones change.
 */
namespace DraleRio.Models
{
    public class ProdutosEstoque
    {
        public int IdProdutosEstoque { get; set; }
        public decimal EstoqueReservado { get; set; }
        public decimal Estoque { get; set; }
        public decimal EstoqueImobilizado { get; set; }
        public decimal EstoqueUsoConsumo { get; set; }
        public decimal EstoqueFiscal { get; set; }
        public decimal EstoqueReservadoAntes { get; set; }
        public decimal EstoqueAntes { get; set; }
        public decimal EstoqueImobilizadoAntes { get; set; }
        public decimal EstoqueUsoConsumoAntes { get; set; }
        public decimal EstoqueFiscalAntes { get; set; }

        public Produtos IdProdutosEstoqueNavigation { get; set; }
    }
}
