using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace BrameTia.PessoaModels
{
    public partial class Transportadoras
    {
        /// <summary>
        /// The key is also the foreign key to Pessoa, so a carrier row shares its id with one
        /// person.
        /// </summary>
        [Key]
        [Column("idTransportadoras")]
        public int IdTransportadoras { get; set; }
        [Column("dataUltUpdate", TypeName = "datetime")]
        public DateTime? DataUltUpdate { get; set; }

        /// <summary>
        /// Left out of JSON because Pessoa.Transportadoras serializes this object.
        /// </summary>
        [JsonIgnore]
        [ForeignKey("IdTransportadoras")]
        [InverseProperty("Transportadoras")]
        public Pessoa IdTransportadorasNavigation { get; set; }
    }
}
