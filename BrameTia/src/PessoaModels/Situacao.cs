/*
 * Maps the table of people's situations, with a required description and two required colour
 * strings of up to 50 characters, and the set of people that point here through
 * IdSituacaoNavigation.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace BrameTia.PessoaModels
{
    public partial class Situacao
    {
        public Situacao()
        {
            // Starts empty, so people can be added to a new situation before any load.
            Pessoa = new HashSet<Pessoa>();
        }

        [Key]
        [Column("idSituacao")]
        public int IdSituacao { get; set; }
        /// <summary>
        /// [Required] and [StringLength(50)] fail validation on a null or longer value; Bloqueado
        /// is a plain bool and defaults to false.
        /// </summary>
        [Required]
        [Column("descricao")]
        [StringLength(50)]
        public string Descricao { get; set; }
        [Column("bloqueado")]
        public bool Bloqueado { get; set; }
        [Required]
        [Column("corFonte")]
        [StringLength(50)]
        public string CorFonte { get; set; }
        [Required]
        [Column("corFundo")]
        [StringLength(50)]
        public string CorFundo { get; set; }

        /// <summary>
        /// Left out of JSON because every Pessoa serializes its Situacao, which would loop back
        /// here.
        /// </summary>
        [JsonIgnore]
        [InverseProperty("IdSituacaoNavigation")]
        public ICollection<Pessoa> Pessoa { get; set; }
    }
}
