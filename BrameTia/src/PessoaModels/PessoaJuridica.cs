using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace BrameTia.PessoaModels
{
    public partial class PessoaJuridica
    {
        /// <summary>
        /// The key is also the foreign key to Pessoa, so the company row shares its id with one
        /// person.
        /// </summary>
        [Key]
        [Column("idPessoaJuridica")]
        public int IdPessoaJuridica { get; set; }
        /// <summary>
        /// Stored as a number, so leading zeros are not kept.
        /// </summary>
        [Column("cnpj")]
        public long? Cnpj { get; set; }
        [Column("nomeFantasia")]
        [StringLength(60)]
        public string NomeFantasia { get; set; }
        [Column("inscricaoMunicipal")]
        [StringLength(20)]
        public string InscricaoMunicipal { get; set; }
        [Column("pessoaContato")]
        [StringLength(200)]
        public string PessoaContato { get; set; }
        [Column("dataUltUpdate", TypeName = "datetime")]
        public DateTime? DataUltUpdate { get; set; }

        /// <summary>
        /// Left out of JSON because Pessoa.PessoaJuridica serializes this object.
        /// </summary>
        [JsonIgnore]
        [ForeignKey("IdPessoaJuridica")]
        [InverseProperty("PessoaJuridica")]
        public Pessoa IdPessoaJuridicaNavigation { get; set; }
    }
}
