/*
 * Holds descriptive and physical data for a base product, mapped to table ProdutosINFO with a key
 * that is also the foreign key to ProdutosBase. Text columns carry tags and descriptions, decimals
 * carry dimensions and weight, and optional ids tie the row to a category and a department. All
 * three navigations are hidden from JSON while ProdutosBase serializes this object, so output runs
 * in one direction only.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrameTia.ProdModels
{
    [Table("ProdutosINFO")]
    public class ProdutosInfo
    {
        /// <summary>
        /// Its value equals IdProdutosBase of the owning product; the IdProdutos column below takes
        /// no part in that relationship.
        /// </summary>
        [Key]
        [Column("idProdutosINFO")]
        public int IdProdutosInfo { get; set; }
        [Column("idProdutos")]
        public int IdProdutos { get; set; }
        [Column("tags", TypeName = "text")]
        public string Tags { get; set; }
        [Column("descricaoCurta")]
        [StringLength(200)]
        public string DescricaoCurta { get; set; }
        [Column("descricaoLonga", TypeName = "text")]
        public string DescricaoLonga { get; set; }
        /// <summary>
        /// The column name is kept as espeficicacao to match the database.
        /// </summary>
        [Column("espeficicacao", TypeName = "text")]
        public string Espeficicacao { get; set; }
        /// <summary>
        /// Nullable ids make the category and department links optional.
        /// </summary>
        [Column("idCategorias")]
        public int? IdCategorias { get; set; }
        [Column("idDepartamentos")]
        public int? IdDepartamentos { get; set; }
        /// <summary>
        /// Non-nullable, so unset height, width and weight are stored as 0, whereas Profundidade is
        /// nullable and may be left empty.
        /// </summary>
        [Column("altura", TypeName = "decimal(20, 10)")]
        public decimal Altura { get; set; }
        [Column("largura", TypeName = "decimal(20, 10)")]
        public decimal Largura { get; set; }
        [Column("peso", TypeName = "decimal(20, 10)")]
        public decimal Peso { get; set; }
        [Column("dataUltUpdate", TypeName = "datetime")]
        public DateTime? DataUltUpdate { get; set; }
        [Column("profundidade", TypeName = "decimal(20, 10)")]
        public decimal? Profundidade { get; set; }

        [JsonIgnore]
        [ForeignKey("IdCategorias")]
        [InverseProperty("ProdutosInfo")]
        public Categorias IdCategoriasNavigation { get; set; }
        [JsonIgnore]
        [ForeignKey("IdDepartamentos")]
        [InverseProperty("ProdutosInfo")]
        public Departamentos IdDepartamentosNavigation { get; set; }
        [JsonIgnore]
        [ForeignKey("IdProdutosInfo")]
        [InverseProperty("ProdutosInfo")]
        public ProdutosBase IdProdutosInfoNavigation { get; set; }
    }
}
