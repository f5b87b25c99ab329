/*
 * Maps a lookup row keyed by a seven-character CodigoMunicipio, the same length as
 * Pessoa.CodigoMunicipio, which points here through CodigoMunicipioNavigation.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrameTia.PessoaModels
{
    public partial class Municipios
    {
        /// <summary>
        /// Starts the collection empty so callers can add to it before EF loads or tracks any
        /// related rows.
        /// </summary>
        public Municipios()
        {
            Pessoa = new HashSet<Pessoa>();
        }

        [Key]
        [Column("codigoMunicipio")]
        [StringLength(7)]
        public string CodigoMunicipio { get; set; }
        [Column("nome")]
        [StringLength(60)]
        public string Nome { get; set; }
        [Column("codigoUF")]
        [StringLength(2)]
        public string CodigoUf { get; set; }

        [JsonIgnore]
        [InverseProperty("CodigoMunicipioNavigation")]
        public ICollection<Pessoa> Pessoa { get; set; }
    }
}
