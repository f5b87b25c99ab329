/*
 * Maps the ProdutosVideos table as an EF Core entity: each row has a description, a YouTube id
 * string of up to 200 characters and an optional padrao flag, and belongs to one ProdutosBase.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrameTia.ProdModels
{
    public class ProdutosVideos
    {
        [Key]
        [Column("idProdutosVideos")]
        public int IdProdutosVideos { get; set; }
        [Column("descricao")]
        [StringLength(200)]
        public string Descricao { get; set; }
        [Column("idYouTube")]
        [StringLength(200)]
        public string IdYouTube { get; set; }
        /// <summary>
        /// Non-nullable foreign key, so every video row must name a product.
        /// </summary>
        [Column("idProdutosBase")]
        public int IdProdutosBase { get; set; }
        [Column("padrao")]
        public bool? Padrao { get; set; }

        [JsonIgnore]
        [ForeignKey(nameof(IdProdutosBase))]
        [InverseProperty(nameof(ProdutosBase.ProdutosVideos))]
        public ProdutosBase IdProdutosBaseNavigation { get; set; }
    }
}
