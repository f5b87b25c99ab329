/*
 * Records serial numbers for products in an Entity Framework entity with its own identity key.
 * Unlike the tax and stock tables, the link to Produtos goes through the separate IdProdutos
 * column. Each row also holds optional sale and return references, availability flags and a user
 * name. The navigation to the product is hidden from JSON.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrameTia.ProdModels
{
    public class ProdutosSeriais
    {
        [Key]
        [Column("idProdutosSeriais")]
        public int IdProdutosSeriais { get; set; }
        /// <summary>
        /// Non-nullable, so an instance left unset carries DateTime.MinValue into the save.
        /// </summary>
        [Column("dataCadastro", TypeName = "datetime")]
        public DateTime DataCadastro { get; set; }
        [Column("dataUltUpdate", TypeName = "datetime")]
        public DateTime? DataUltUpdate { get; set; }
        /// <summary>
        /// Foreign key to Produtos, as named by the ForeignKey attribute below; it is not the
        /// primary key, so a serial does not share the product's id.
        /// </summary>
        [Column("idProdutos")]
        public int IdProdutos { get; set; }
        /// <summary>
        /// Eansistema and Serial are both mapped as required, non-null columns.
        /// </summary>
        [Required]
        [Column("EANSistema")]
        [StringLength(50)]
        public string Eansistema { get; set; }
        [Required]
        [Column("serial")]
        [StringLength(200)]
        public string Serial { get; set; }
        [Column("obs")]
        [StringLength(200)]
        public string Obs { get; set; }
        [Column("disponivel")]
        public bool? Disponivel { get; set; }
        [Column("marca1")]
        public bool? Marca1 { get; set; }
        [Column("marca2")]
        public bool? Marca2 { get; set; }
        /// <summary>
        /// Sale and return items are referenced both by an int id and by a separate 50-character
        /// string column, and the class keeps both without relating them.
        /// </summary>
        [Column("idItensCupomFiscal")]
        public int? IdItensCupomFiscal { get; set; }
        [Column("idDevolucoesProdutos")]
        public int? IdDevolucoesProdutos { get; set; }
        [Column("iduItensCupomFiscal")]
        [StringLength(50)]
        public string IduItensCupomFiscal { get; set; }
        [Column("iduDevolucoes")]
        [StringLength(50)]
        public string IduDevolucoes { get; set; }
        [Column("usuario")]
        [StringLength(50)]
        public string Usuario { get; set; }

        [JsonIgnore]
        [ForeignKey("IdProdutos")]
        [InverseProperty("ProdutosSeriais")]
        public Produtos IdProdutosNavigation { get; set; }
    }
}
