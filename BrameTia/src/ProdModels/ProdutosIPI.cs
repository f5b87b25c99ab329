/*
 * Stores a product's IPI tax settings in table ProdutosIPI, one row per Produtos record sharing
 * its id. The columns mirror ProdutosFornecedorIpi, but the navigation back to Produtos uses the
 * ProdutosIpi inverse property, so the two are separate relationships.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrameTia.ProdModels
{
    [Table("ProdutosIPI")]
    public class ProdutosIpi
    {
        [Key]
        [Column("idProdutosIPI")]
        public int IdProdutosIpi { get; set; }
        /// <summary>
        /// A plain int with no navigation in this class, so the mapping here adds no foreign key
        /// for it.
        /// </summary>
        [Column("idSituacaoTributariaIPI")]
        public int IdSituacaoTributariaIpi { get; set; }
        [Column("codigoEnquadramentoLegal")]
        [StringLength(20)]
        public string CodigoEnquadramentoLegal { get; set; }
        [Column("classeEnquadramento")]
        [StringLength(20)]
        public string ClasseEnquadramento { get; set; }
        [Column("cnpjProdutor")]
        [StringLength(14)]
        public string CnpjProdutor { get; set; }
        /// <summary>
        /// Nullable decimal(5, 2): null means no rate is set, and any other value can be at most
        /// 999.99.
        /// </summary>
        [Column("aliquota", TypeName = "decimal(5, 2)")]
        public decimal? Aliquota { get; set; }
        [Column("codigoSeloControle")]
        [StringLength(50)]
        public string CodigoSeloControle { get; set; }
        [Column("dataUltUpdate", TypeName = "datetime")]
        public DateTime? DataUltUpdate { get; set; }

        [JsonIgnore]
        [ForeignKey("IdProdutosIpi")]
        [InverseProperty("ProdutosIpi")]
        public Produtos IdProdutosIpiNavigation { get; set; }
    }
}
