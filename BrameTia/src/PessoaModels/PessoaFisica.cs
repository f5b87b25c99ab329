using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace BrameTia.PessoaModels
{
    public partial class PessoaFisica
    {
        /// <summary>
        /// The key is also the foreign key to Pessoa, so the individual's row shares its id with
        /// one person.
        /// </summary>
        [Key]
        [Column("idPessoaFisica")]
        public int IdPessoaFisica { get; set; }
        /// <summary>
        /// Stored as a number, so leading zeros are not kept.
        /// </summary>
        [Column("cpf")]
        public long? Cpf { get; set; }
        [Column("rg")]
        public long? Rg { get; set; }
        [Column("tipoRG")]
        [StringLength(20)]
        public string TipoRg { get; set; }
        [Column("dataNascimento", TypeName = "datetime")]
        public DateTime? DataNascimento { get; set; }
        [Column("diaNascimento")]
        public int? DiaNascimento { get; set; }
        [Column("mesNascimento")]
        public int? MesNascimento { get; set; }
        [Column("codigoSexo")]
        public int? CodigoSexo { get; set; }
        [Column("codigoEstadoCivil")]
        public int? CodigoEstadoCivil { get; set; }
        [Column("dataUltUpdate", TypeName = "datetime")]
        public DateTime? DataUltUpdate { get; set; }

        /// <summary>
        /// Left out of JSON because Pessoa.PessoaFisica serializes this object.
        /// </summary>
        [JsonIgnore]
        [ForeignKey("IdPessoaFisica")]
        [InverseProperty("PessoaFisica")]
        public Pessoa IdPessoaFisicaNavigation { get; set; }
    }
}
