/*
 * Maps the TributacaoISSQN table as an EF Core lookup entity keyed by a code of up to three
 * characters, with an optional description and the ProdutosIssqn rows that reference it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrameTia.ProdModels
{
    [Table("TributacaoISSQN")]
    public class TributacaoIssqn
    {
        public TributacaoIssqn()
        {
            ProdutosIssqn = new HashSet<ProdutosIssqn>();
        }

        /// <summary>
        /// A string key, so related rows store the code itself rather than a number.
        /// </summary>
        [Key]
        [Column("codigoTributacaoISSQN")]
        [StringLength(3)]
        public string CodigoTributacaoIssqn { get; set; }
        [Column("descricao")]
        [StringLength(50)]
        public string Descricao { get; set; }

        [JsonIgnore]
        [InverseProperty("CodigoTributacaoIssqnNavigation")]
        public ICollection<ProdutosIssqn> ProdutosIssqn { get; set; }
    }
}
