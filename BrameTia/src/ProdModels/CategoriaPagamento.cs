/*
 * Maps a payment-category row to an Entity Framework entity through data annotations, which give
 * each column its name, length and decimal precision. The discount and installment fields are
 * plain values with no checks between them. The Produtos collection is the inverse side of each
 * product's IdCategoriasPagamentoNavigation reference, so Entity Framework treats both ends as one
 * relationship.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace BrameTia.ProdModels
{
    public partial class CategoriaPagamento
    {
        /// <summary>
        /// Starting with an empty set means callers can add products to a new category without a
        /// null check.
        /// </summary>
        public CategoriaPagamento()
        {
            Produtos = new HashSet<Produtos>();
        }

        [Key]
        [Column("idCategoriasPagamento")]
        public int IdCategoriasPagamento { get; set; }
        [Required]
        [Column("descricao")]
        [StringLength(100)]
        public string Descricao { get; set; }
        [Column("usaParcelaMinima")]
        public bool UsaParcelaMinima { get; set; }
        [Column("maxParcelamento")]
        public byte MaxParcelamento { get; set; }
        /// <summary>
        /// With decimal(15, 2), up to 13 digits go before the point and 2 after it, so 12.345 is
        /// stored rounded to two places.
        /// </summary>
        [Column("valorParcelaMinima", TypeName = "decimal(15, 2)")]
        public decimal ValorParcelaMinima { get; set; }
        [Column("descontoMinimo", TypeName = "decimal(15, 2)")]
        public decimal DescontoMinimo { get; set; }
        [Column("descontoMedio", TypeName = "decimal(15, 2)")]
        public decimal DescontoMedio { get; set; }
        [Column("descontoMaximo", TypeName = "decimal(15, 2)")]
        public decimal DescontoMaximo { get; set; }

        /// <summary>
        /// JsonIgnore keeps the product list out of Newtonsoft output, so serializing a category
        /// does not pull in its products.
        /// </summary>
        [JsonIgnore]
        [InverseProperty("IdCategoriasPagamentoNavigation")]
        public ICollection<Produtos> Produtos { get; set; }
    }
}
