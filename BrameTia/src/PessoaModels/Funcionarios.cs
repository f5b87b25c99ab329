/*
 * Maps a one-to-one extension of Pessoa: IdFuncionarios is both the primary key and the foreign
 * key to Pessoa, and an optional IdEmpresas links the row to Empresas. Both navigations are left
 * out of JSON, so serializing this row emits only its own columns.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrameTia.PessoaModels
{
    public partial class Funcionarios
    {
        [Key]
        [Column("idFuncionarios")]
        public int IdFuncionarios { get; set; }
        /// <summary>
        /// No Column attribute here, so the column takes the property name UserId by convention.
        /// </summary>
        public Guid? UserId { get; set; }
        /// <summary>
        /// IdSetores has no navigation or ForeignKey in this class, so EF maps it as a plain
        /// nullable column.
        /// </summary>
        [Column("idSetores")]
        public int? IdSetores { get; set; }
        [Column("idEmpresas")]
        public int? IdEmpresas { get; set; }
        [Column("vendedor")]
        public bool Vendedor { get; set; }
        /// <summary>
        /// decimal(20, 10) keeps ten digits after the point and ten before it, so 1234567890.5 fits
        /// but 12345678901 does not.
        /// </summary>
        [Column("comissao", TypeName = "decimal(20, 10)")]
        public decimal? Comissao { get; set; }
        [Column("dataAdm", TypeName = "datetime")]
        public DateTime? DataAdm { get; set; }
        [Column("dataDem", TypeName = "datetime")]
        public DateTime? DataDem { get; set; }
        [Column("dataExameAdm", TypeName = "datetime")]
        public DateTime? DataExameAdm { get; set; }
        [Column("dataExameDem", TypeName = "datetime")]
        public DateTime? DataExameDem { get; set; }
        [Column("obsExameAdm", TypeName = "text")]
        public string ObsExameAdm { get; set; }
        [Column("obsExameDem", TypeName = "text")]
        public string ObsExameDem { get; set; }
        [Column("dataUltUpdate", TypeName = "datetime")]
        public DateTime? DataUltUpdate { get; set; }
        [Column("contabilizarComoFuncionario")]
        public bool ContabilizarComoFuncionario { get; set; }

        [JsonIgnore]
        [ForeignKey("IdEmpresas")]
        [InverseProperty("Funcionarios")]
        public Empresas IdEmpresasNavigation { get; set; }
        [JsonIgnore]
        [ForeignKey("IdFuncionarios")]
        [InverseProperty("Funcionarios")]
        public Pessoa IdFuncionariosNavigation { get; set; }
    }
}
