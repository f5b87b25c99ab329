/*
 * Maps UnidadeMedida as an EF Core lookup entity keyed by a unit code of up to six characters,
 * with a nullable fracionada flag. ProdutosBase refers to it through two separate navigations, so
 * it keeps two collections.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrameTia.ProdModels
{
    public class UnidadeMedida
    {
        public UnidadeMedida()
        {
            ProdutosBaseCodigoUnidadeNavigation = new HashSet<ProdutosBase>();
            ProdutosBaseUnidadeEstoqueNavigation = new HashSet<ProdutosBase>();
        }

        [Key]
        [Column("codigoUnidade")]
        [StringLength(6)]
        public string CodigoUnidade { get; set; }
        [Column("descricao")]
        [StringLength(50)]
        public string Descricao { get; set; }
        [Column("fracionada")]
        public bool? Fracionada { get; set; }

        /// <summary>
        /// With two relationships to the same type, InverseProperty tells EF which ProdutosBase
        /// navigation pairs with which collection; without it, the mapping would be ambiguous.
        /// </summary>
        [JsonIgnore]
        [InverseProperty(nameof(ProdutosBase.CodigoUnidadeNavigation))]
        public ICollection<ProdutosBase> ProdutosBaseCodigoUnidadeNavigation { get; set; }
        [JsonIgnore]
        [InverseProperty(nameof(ProdutosBase.UnidadeEstoqueNavigation))]
        public ICollection<ProdutosBase> ProdutosBaseUnidadeEstoqueNavigation { get; set; }
    }
}
