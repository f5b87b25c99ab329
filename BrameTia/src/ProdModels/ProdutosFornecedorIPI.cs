/*
 * Stores a product's supplier-side IPI tax settings as a one-to-one extension of Produtos that
 * shares its primary key. The Table attribute fixes the table name to ProdutosFornecedorIPI, whose
 * casing differs from the class name.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrameTia.ProdModels
{
    [Table("ProdutosFornecedorIPI")]
    public class ProdutosFornecedorIpi
    {
        /// <summary>
        /// Also the foreign key to Produtos, through the navigation at the end of the class.
        /// </summary>
        [Key]
        [Column("idProdutosFornecedorIPI")]
        public int IdProdutosFornecedorIpi { get; set; }
        [Column("idSituacaoTributariaIPI")]
        public int IdSituacaoTributariaIpi { get; set; }
        [Column("codigoEnquadramentoLegal")]
        [StringLength(20)]
        public string CodigoEnquadramentoLegal { get; set; }
        [Column("classeEnquadramento")]
        [StringLength(20)]
        public string ClasseEnquadramento { get; set; }
        /// <summary>
        /// Up to 14 characters, enough for a CNPJ written as digits without punctuation.
        /// </summary>
        [Column("cnpjProdutor")]
        [StringLength(14)]
        public string CnpjProdutor { get; set; }
        /// <summary>
        /// decimal(5, 2) stores at most 999.99, so a rate such as 15 is stored as 15.00.
        /// </summary>
        [Column("aliquota", TypeName = "decimal(5, 2)")]
        public decimal? Aliquota { get; set; }
        [Column("codigoSeloControle")]
        [StringLength(50)]
        public string CodigoSeloControle { get; set; }
        [Column("dataUltUpdate", TypeName = "datetime")]
        public DateTime? DataUltUpdate { get; set; }

        [JsonIgnore]
        [ForeignKey("IdProdutosFornecedorIpi")]
        [InverseProperty("ProdutosFornecedorIpi")]
        public Produtos IdProdutosFornecedorIpiNavigation { get; set; }
    }
}
