/*
 * Keeps ISSQN service-tax settings for a product in table ProdutosISSQN, keyed by the product's
 * own id and optionally linked to a TributacaoIssqn code.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrameTia.ProdModels
{
    [Table("ProdutosISSQN")]
    public class ProdutosIssqn
    {
        [Key]
        [Column("idProdutosISSQN")]
        public int IdProdutosIssqn { get; set; }
        /// <summary>
        /// Not marked Required, so the link to TributacaoIssqn is optional, and a null code leaves
        /// the row without a tax classification.
        /// </summary>
        [Column("codigoTributacaoISSQN")]
        [StringLength(3)]
        public string CodigoTributacaoIssqn { get; set; }
        [Column("aliquota", TypeName = "decimal(5, 2)")]
        public decimal? Aliquota { get; set; }
        /// <summary>
        /// Nullable int with no navigation, so any value is stored as given.
        /// </summary>
        [Column("codigoServicosISSQN")]
        public int? CodigoServicosIssqn { get; set; }
        [Column("dataUltUpdate", TypeName = "datetime")]
        public DateTime? DataUltUpdate { get; set; }

        [JsonIgnore]
        [ForeignKey("CodigoTributacaoIssqn")]
        [InverseProperty("ProdutosIssqn")]
        public TributacaoIssqn CodigoTributacaoIssqnNavigation { get; set; }
        [JsonIgnore]
        [ForeignKey("IdProdutosIssqn")]
        [InverseProperty("ProdutosIssqn")]
        public Produtos IdProdutosIssqnNavigation { get; set; }
    }
}
