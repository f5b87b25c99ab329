/*
 * Maps SituacoesProdutos as an EF Core lookup entity with an integer key, an optional description
 * and two required colour strings, and lists the Produtos rows that reference it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrameTia.ProdModels
{
    public class SituacoesProdutos
    {
        /// <summary>
        /// An empty set up front lets callers add products without a null check.
        /// </summary>
        public SituacoesProdutos()
        {
            Produtos = new HashSet<Produtos>();
        }

        [Key]
        [Column("idSituacoesProdutos")]
        public int IdSituacoesProdutos { get; set; }
        [Column("descricao")]
        [StringLength(50)]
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
        /// The string must match the navigation's exact name on Produtos, and EF checks it only
        /// when building the model.
        /// </summary>
        [JsonIgnore]
        [InverseProperty("IdSituacoesProdutoNavigation")]
        public ICollection<Produtos> Produtos { get; set; }
    }
}
