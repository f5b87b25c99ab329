/*
 * Describes how ICMS applies to one product, as an Entity Framework entity in table ProdutosICMS
 * whose key is also the foreign key to Produtos. Rates, reductions and margins use decimal(5, 2),
 * while the unit value, the entry-invoice rate and the differential rate use decimal(20, 10). A
 * required situation code links each row to a SituacaoTributariaIcms record, and both navigations
 * are hidden from JSON.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrameTia.ProdModels
{
    [Table("ProdutosICMS")]
    public class ProdutosIcms
    {
        /// <summary>
        /// Shared key: the row takes the id of the Produtos row it extends, which gives one ICMS
        /// record per product.
        /// </summary>
        [Key]
        [Column("idProdutosICMS")]
        public int IdProdutosIcms { get; set; }
        /// <summary>
        /// Required and used as a foreign key, so every row must name an existing situation code of
        /// up to 8 characters.
        /// </summary>
        [Required]
        [Column("codigoSituacaoTributariaICMS")]
        [StringLength(8)]
        public string CodigoSituacaoTributariaIcms { get; set; }
        [Column("idOrigemICMS")]
        public int IdOrigemIcms { get; set; }
        /// <summary>
        /// Each decimal(5, 2) column here holds at most 999.99 with two decimals, so percentages
        /// such as 18.00 fit.
        /// </summary>
        [Column("calculoCredito", TypeName = "decimal(5, 2)")]
        public decimal? CalculoCredito { get; set; }
        [Column("codigoModalidadeBaseCalculoICMS")]
        public int? CodigoModalidadeBaseCalculoIcms { get; set; }
        [Column("reducaoBaseCalculo", TypeName = "decimal(5, 2)")]
        public decimal? ReducaoBaseCalculo { get; set; }
        [Column("aliquota", TypeName = "decimal(5, 2)")]
        public decimal? Aliquota { get; set; }
        [Column("codigoModalidadeBaseCalculoICMSST")]
        public int? CodigoModalidadeBaseCalculoIcmsst { get; set; }
        [Column("reducaoBaseCalculoST", TypeName = "decimal(5, 2)")]
        public decimal? ReducaoBaseCalculoSt { get; set; }
        [Column("margemValorAdicICMSST", TypeName = "decimal(5, 2)")]
        public decimal? MargemValorAdicIcmsst { get; set; }
        [Column("aliquotaST", TypeName = "decimal(5, 2)")]
        public decimal? AliquotaSt { get; set; }
        [Column("aliquotaAplicadaCalcCred", TypeName = "decimal(5, 2)")]
        public decimal? AliquotaAplicadaCalcCred { get; set; }
        [Column("codigoMotivoDesoneracao")]
        public int? CodigoMotivoDesoneracao { get; set; }
        /// <summary>
        /// Uses the same decimal(5, 2) precision as the rate columns, so it is also limited to
        /// 999.99.
        /// </summary>
        [Column("baseCalculoOperacaoPropria", TypeName = "decimal(5, 2)")]
        public decimal? BaseCalculoOperacaoPropria { get; set; }
        /// <summary>
        /// Two characters, the length of a Brazilian state abbreviation.
        /// </summary>
        [Column("codigoUF")]
        [StringLength(2)]
        public string CodigoUf { get; set; }
        [Column("descricao")]
        [StringLength(200)]
        public string Descricao { get; set; }
        /// <summary>
        /// Mapped to a text column, so unlike Descricao it has no StringLength limit here.
        /// </summary>
        [Column("obs", TypeName = "text")]
        public string Obs { get; set; }
        [Column("codigoRegimeTributarioProd")]
        public int? CodigoRegimeTributarioProd { get; set; }
        [Column("dataUltUpdate", TypeName = "datetime")]
        public DateTime? DataUltUpdate { get; set; }
        [Column("valorUnitarioST", TypeName = "decimal(20, 10)")]
        public decimal? ValorUnitarioSt { get; set; }
        /// <summary>
        /// The column is named aliuqotaNFEntrada in the mapping, and the string in Column must
        /// match the database exactly or the property maps to a different column.
        /// </summary>
        [Column("aliuqotaNFEntrada", TypeName = "decimal(20, 10)")]
        public decimal? AliuqotaNfentrada { get; set; }
        [Column("diferencialAliquota", TypeName = "decimal(20, 10)")]
        public decimal? DiferencialAliquota { get; set; }
        [Column("incluirDiferencialICMS")]
        public bool? IncluirDiferencialIcms { get; set; }

        /// <summary>
        /// Ignored in JSON, as is the Produtos navigation below, so serializing an ICMS row emits
        /// only its own columns.
        /// </summary>
        [JsonIgnore]
        [ForeignKey("CodigoSituacaoTributariaIcms")]
        [InverseProperty("ProdutosIcms")]
        public SituacaoTributariaIcms CodigoSituacaoTributariaIcmsNavigation { get; set; }
        [JsonIgnore]
        [ForeignKey("IdProdutosIcms")]
        [InverseProperty("ProdutosIcms")]
        public Produtos IdProdutosIcmsNavigation { get; set; }
    }
}
