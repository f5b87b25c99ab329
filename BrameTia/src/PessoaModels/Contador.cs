/*
 * Maps the Contador table as an EF Core entity keyed by the same integer as its Pessoa row, with a
 * crc string of up to 50 characters and an optional 64-bit cnpjEmpresa value.
 */
using System;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrameTia.PessoaModels
{
    public class Contador
    {
        [Key]
        [Column("idContador")]
        public int IdContador { get; set; }
        [Column("crc")]
        [StringLength(50)]
        public string Crc { get; set; }
        /// <summary>
        /// Stored as a number, so any leading zeros are lost and must be padded back when the value
        /// is shown as text.
        /// </summary>
        [Column("cnpjEmpresa")]
        public long? CnpjEmpresa { get; set; }
        [Column("dataUltUpdate", TypeName = "datetime")]
        public DateTime? DataUltUpdate { get; set; }

        [JsonIgnore]
        [ForeignKey(nameof(IdContador))]
        [InverseProperty(nameof(Pessoa.Contador))]
        public Pessoa IdContadorNavigation { get; set; }
    }
}
