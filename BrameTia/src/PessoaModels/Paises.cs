/*
 * Maps a lookup row keyed by a five-character CodigoPais, matching Pessoa.CodigoPais, whose
 * CodigoPaisNavigation points here.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrameTia.PessoaModels
{
    public partial class Paises
    {
        public Paises()
        {
            Pessoa = new HashSet<Pessoa>();
        }

        [Key]
        [Column("codigoPais")]
        [StringLength(5)]
        public string CodigoPais { get; set; }
        [Column("nome")]
        [StringLength(60)]
        public string Nome { get; set; }

        /// <summary>
        /// Left out of JSON so serializing a Pessoa with its Paises does not loop back through this
        /// list.
        /// </summary>
        [JsonIgnore]
        [InverseProperty("CodigoPaisNavigation")]
        public ICollection<Pessoa> Pessoa { get; set; }
    }
}
