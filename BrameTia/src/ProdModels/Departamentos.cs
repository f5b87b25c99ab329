/*
 * Maps a department row to an Entity Framework entity. Its fields match those of Categorias: a
 * required description and font and background colours, plus an optional image field. Products and
 * product-info records both refer back to it through their IdDepartamentosNavigation references.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace BrameTia.ProdModels
{
    public partial class Departamentos
    {
        /// <summary>
        /// Both collections start empty, so related rows can be added without a null check.
        /// </summary>
        public Departamentos()
        {
            Produtos = new HashSet<Produtos>();
            ProdutosInfo = new HashSet<ProdutosInfo>();
        }

        [Key]
        [Column("idDepartamentos")]
        public int IdDepartamentos { get; set; }
        [Required]
        [Column("descricao")]
        [StringLength(100)]
        public string Descricao { get; set; }
        [Required]
        [Column("corFonte")]
        [StringLength(50)]
        public string CorFonte { get; set; }
        [Required]
        [Column("corFundo")]
        [StringLength(50)]
        public string CorFundo { get; set; }
        /// <summary>
        /// IduImg is the only text field without Required, so it may be left unset.
        /// </summary>
        [Column("iduImg")]
        [StringLength(50)]
        public string IduImg { get; set; }

        /// <summary>
        /// JsonIgnore on both collections keeps serialized departments from pulling in their
        /// products.
        /// </summary>
        [JsonIgnore]
        [InverseProperty("IdDepartamentosNavigation")]
        public ICollection<Produtos> Produtos { get; set; }
        [JsonIgnore]
        [InverseProperty("IdDepartamentosNavigation")]
        public ICollection<ProdutosInfo> ProdutosInfo { get; set; }
    }
}
