/*
 * Maps the SituacaoTributariaICMS table as an EF Core lookup entity keyed by a code string of up
 * to eight characters, and lists the ProdutosIcms rows that reference that code.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrameTia.ProdModels
{
    /// <summary>
    /// Table pins the table name, which is spelled with different casing from the class name.
    /// </summary>
    [Table("SituacaoTributariaICMS")]
    public class SituacaoTributariaIcms
    {
        public SituacaoTributariaIcms()
        {
            ProdutosIcms = new HashSet<ProdutosIcms>();
        }

        /// <summary>
        /// A natural string key: ProdutosIcms rows store this code directly, so changing a code
        /// means updating every row that refers to it.
        /// </summary>
        [Key]
        [Column("codigoSituacaoTributariaICMS")]
        [StringLength(8)]
        public string CodigoSituacaoTributariaIcms { get; set; }
        [Required]
        [Column("descricao")]
        [StringLength(200)]
        public string Descricao { get; set; }
        [Column("info")]
        [StringLength(200)]
        public string Info { get; set; }
        [Column("codigoRegimeTributarioProd")]
        public int CodigoRegimeTributarioProd { get; set; }
        [Column("descricaoRegime")]
        public string DescricaoRegime { get; set; }

        [JsonIgnore]
        [InverseProperty("CodigoSituacaoTributariaIcmsNavigation")]
        public ICollection<ProdutosIcms> ProdutosIcms { get; set; }
    }
}
