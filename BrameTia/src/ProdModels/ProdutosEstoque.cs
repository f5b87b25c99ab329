/*
 * Holds a product's stock balances for Entity Framework, keyed by the same id as the Produtos row
 * it belongs to, so each product has at most one of these rows. Each balance column has a matching
 * column with the Antes suffix, and the class only stores both values without setting or comparing
 * them.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrameTia.ProdModels
{
    public class ProdutosEstoque
    {
        /// <summary>
        /// Primary key and, through the ForeignKey on the navigation below, also the foreign key to
        /// Produtos, so a row needs a product with the same id.
        /// </summary>
        [Key]
        [Column("idProdutosEstoque")]
        public int IdProdutosEstoque { get; set; }
        /// <summary>
        /// Non-nullable decimals default to 0 when a new instance is saved without values.
        /// </summary>
        [Column("estoqueReservado", TypeName = "decimal(20, 10)")]
        public decimal EstoqueReservado { get; set; }
        [Column("estoque", TypeName = "decimal(20, 10)")]
        public decimal Estoque { get; set; }
        [Column("estoqueImobilizado", TypeName = "decimal(20, 10)")]
        public decimal EstoqueImobilizado { get; set; }
        [Column("estoqueUsoConsumo", TypeName = "decimal(20, 10)")]
        public decimal EstoqueUsoConsumo { get; set; }
        [Column("estoqueFiscal", TypeName = "decimal(20, 10)")]
        public decimal EstoqueFiscal { get; set; }
        [Column("estoqueReservadoAntes", TypeName = "decimal(20, 10)")]
        public decimal EstoqueReservadoAntes { get; set; }
        [Column("estoqueAntes", TypeName = "decimal(20, 10)")]
        public decimal EstoqueAntes { get; set; }
        [Column("estoqueImobilizadoAntes", TypeName = "decimal(20, 10)")]
        public decimal EstoqueImobilizadoAntes { get; set; }
        [Column("estoqueUsoConsumoAntes", TypeName = "decimal(20, 10)")]
        public decimal EstoqueUsoConsumoAntes { get; set; }
        [Column("estoqueFiscalAntes", TypeName = "decimal(20, 10)")]
        public decimal EstoqueFiscalAntes { get; set; }

        /// <summary>
        /// Hidden from JSON so a serialized stock row does not carry the whole product, and the
        /// product's reference back to this row cannot loop.
        /// </summary>
        [JsonIgnore]
        [ForeignKey("IdProdutosEstoque")]
        [InverseProperty("ProdutosEstoque")]
        public Produtos IdProdutosEstoqueNavigation { get; set; }
    }
}
