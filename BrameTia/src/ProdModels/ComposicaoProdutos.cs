/*
 * Maps a product-composition row, with its quantity, code, description and price fields, to an
 * Entity Framework entity. Each row links to Produtos in two ways. IdProdutosOrigem is a foreign
 * key with a navigation paired to Produtos.ComposicaoProdutos. Separately, the Produtos collection
 * here is the inverse of each product's IdComposicaoProdutosNavigation. IdProdutos is a plain
 * column, and no attribute in this class links it to a navigation.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace BrameTia.ProdModels
{
    public partial class ComposicaoProdutos
    {
        public ComposicaoProdutos()
        {
            Produtos = new HashSet<Produtos>();
        }

        [Key]
        [Column("idComposicaoProdutos")]
        public int IdComposicaoProdutos { get; set; }
        [Column("idProdutos")]
        public int IdProdutos { get; set; }
        /// <summary>
        /// decimal(20, 10) allows 10 digits before the point and 10 after, so 1.5 is held as
        /// 1.5000000000 and fractional quantities keep fine precision.
        /// </summary>
        [Column("quantidade", TypeName = "decimal(20, 10)")]
        public decimal Quantidade { get; set; }
        [Column("valorUnitario", TypeName = "decimal(20, 10)")]
        public decimal ValorUnitario { get; set; }
        [Column("idProdutosOrigem")]
        public int IdProdutosOrigem { get; set; }
        [Column("valorCusto", TypeName = "decimal(20, 10)")]
        public decimal ValorCusto { get; set; }
        [Column("valorAtacado", TypeName = "decimal(20, 10)")]
        public decimal ValorAtacado { get; set; }
        [Column("valorPromocional", TypeName = "decimal(20, 10)")]
        public decimal ValorPromocional { get; set; }
        /// <summary>
        /// The codes and description are optional strings capped at 60 and 120 characters.
        /// </summary>
        [Column("codigoProduto")]
        [StringLength(60)]
        public string CodigoProduto { get; set; }
        [Column("codigoProdutoOrigem")]
        [StringLength(60)]
        public string CodigoProdutoOrigem { get; set; }
        [Column("descricaoProduto")]
        [StringLength(120)]
        public string DescricaoProduto { get; set; }

        /// <summary>
        /// ForeignKey ties this reference to IdProdutosOrigem. InverseProperty pairs it with the
        /// product's ComposicaoProdutos collection, and JsonIgnore keeps it out of serialized
        /// output.
        /// </summary>
        [JsonIgnore]
        [ForeignKey("IdProdutosOrigem")]
        [InverseProperty("ComposicaoProdutos")]
        public Produtos IdProdutosOrigemNavigation { get; set; }
        [JsonIgnore]
        [InverseProperty("IdComposicaoProdutosNavigation")]
        public ICollection<Produtos> Produtos { get; set; }
    }
}
