/*
 * Maps one base product record for Entity Framework, with column names, lengths and decimal
 * precision set by attributes rather than by convention. Scalar columns hold codes, units,
 * supplier data and composition quantities. Navigation properties link the record to two
 * unit-of-measure rows, an optional supplier, one detail row, and child products and videos. The
 * constructor seeds the two child collections so a new instance can be added to before any
 * database load, and Json.NET skips those collections when the object is serialized.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrameTia.ProdModels
{
    public class ProdutosBase
    {
        /// <summary>
        /// Starting with empty sets lets code call Add on Produtos or ProdutosVideos of a new
        /// instance without a null check; when the record is loaded from the database, the context
        /// fills these collections.
        /// </summary>
        public ProdutosBase()
        {
            Produtos = new HashSet<Produtos>();
            ProdutosVideos = new HashSet<ProdutosVideos>();
        }

        /// <summary>
        /// Primary key; child rows refer to it through their IdProdutosBaseNavigation, and
        /// ProdutosInfo uses it as its own key.
        /// </summary>
        [Key]
        [Column("idProdutosBase")]
        public int IdProdutosBase { get; set; }
        [Column("descricao")]
        [StringLength(120)]
        public string Descricao { get; set; }
        [Column("codigo")]
        [StringLength(60)]
        public string Codigo { get; set; }
        /// <summary>
        /// Required plus a length of 1 limits Iat to a single non-null character; Ippt below
        /// follows the same rule.
        /// </summary>
        [Required]
        [Column("iat")]
        [StringLength(1)]
        public string Iat { get; set; }
        [Column("codigoNCM")]
        [StringLength(8)]
        public string CodigoNcm { get; set; }
        [Required]
        [Column("codigoUnidade")]
        [StringLength(6)]
        public string CodigoUnidade { get; set; }
        [Column("codigoEAN")]
        [StringLength(20)]
        public string CodigoEan { get; set; }
        [Required]
        [Column("ippt")]
        [StringLength(1)]
        public string Ippt { get; set; }
        [Column("casasDecimaisValor")]
        public int CasasDecimaisValor { get; set; }
        [Column("casasDecimaisQuantidade")]
        public int CasasDecimaisQuantidade { get; set; }
        /// <summary>
        /// Nullable, so the supplier link is optional and null means no Fornecedores row is
        /// attached.
        /// </summary>
        [Column("idFornecedores")]
        public int? IdFornecedores { get; set; }
        [Column("descricaoFornecedor")]
        [StringLength(120)]
        public string DescricaoFornecedor { get; set; }
        [Column("codigoFornecedor")]
        [StringLength(60)]
        public string CodigoFornecedor { get; set; }
        [Column("codigoEANTributado")]
        [StringLength(20)]
        public string CodigoEantributado { get; set; }
        [Required]
        [Column("codigoUnidadeTributada")]
        [StringLength(6)]
        public string CodigoUnidadeTributada { get; set; }
        [Column("hashMD5")]
        [StringLength(200)]
        public string HashMd5 { get; set; }
        [Column("hashValido")]
        public bool? HashValido { get; set; }
        [Required]
        [Column("unidadeEstoque")]
        [StringLength(6)]
        public string UnidadeEstoque { get; set; }
        /// <summary>
        /// decimal(20, 10) allows 10 digits before the point and 10 after it, so 1234567890.5 fits
        /// while 12345678901 exceeds the precision.
        /// </summary>
        [Column("quantidadeUnidadeEstoque", TypeName = "decimal(20, 10)")]
        public decimal QuantidadeUnidadeEstoque { get; set; }
        [Column("dataUltUpdate", TypeName = "datetime")]
        public DateTime? DataUltUpdate { get; set; }
        [Column("quantidadeUnidadeEntrada", TypeName = "decimal(20, 10)")]
        public decimal QuantidadeUnidadeEntrada { get; set; }
        [Column("tipoQuantidadeUnidade")]
        public int TipoQuantidadeUnidade { get; set; }
        [Column("qtdFracaoComposicao", TypeName = "decimal(20, 10)")]
        public decimal? QtdFracaoComposicao { get; set; }
        [Column("qtdMultiComposicao", TypeName = "decimal(20, 10)")]
        public decimal? QtdMultiComposicao { get; set; }
        [Column("valorCustoComposicao", TypeName = "decimal(20, 10)")]
        public decimal? ValorCustoComposicao { get; set; }
        [Column("idPontoVenda")]
        public int? IdPontoVenda { get; set; }
        [Column("codigoRef")]
        [StringLength(50)]
        public string CodigoRef { get; set; }

        /// <summary>
        /// Two references point to UnidadeMedida, through CodigoUnidade and UnidadeEstoque, and
        /// each InverseProperty names a different collection on that class, which is what keeps the
        /// two relationships apart.
        /// </summary>
        [ForeignKey("CodigoUnidade")]
        [InverseProperty("ProdutosBaseCodigoUnidadeNavigation")]
        public UnidadeMedida CodigoUnidadeNavigation { get; set; }
        [ForeignKey("IdFornecedores")]
        [InverseProperty("ProdutosBase")]
        public Fornecedores IdFornecedoresNavigation { get; set; }
        [ForeignKey("UnidadeEstoque")]
        [InverseProperty("ProdutosBaseUnidadeEstoqueNavigation")]
        public UnidadeMedida UnidadeEstoqueNavigation { get; set; }
        /// <summary>
        /// One-to-one with ProdutosInfo, whose primary key doubles as the foreign key to this
        /// record; this property has no JsonIgnore, so a loaded detail row is serialized with the
        /// product, while the back-reference on ProdutosInfo is ignored and no loop forms.
        /// </summary>
        [InverseProperty("IdProdutosInfoNavigation")]
        public ProdutosInfo ProdutosInfo { get; set; }
        /// <summary>
        /// Ignored by Json.NET so serializing a base product does not walk into each child, whose
        /// navigation points back to this record.
        /// </summary>
        [JsonIgnore]
        [InverseProperty("IdProdutosBaseNavigation")]
        public ICollection<Produtos> Produtos { get; set; }
        [JsonIgnore]
        [InverseProperty("IdProdutosBaseNavigation")]
        public ICollection<ProdutosVideos> ProdutosVideos { get; set; }
    }
}
