/*
 * Maps a row keyed by IdFornecedores, which doubles as the foreign key to Pessoa, so each row
 * extends exactly one existing Pessoa with the same id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace BrameTia.PessoaModels
{
    public partial class Fornecedores
    {
        [Key]
        [Column("idFornecedores")]
        public int IdFornecedores { get; set; }
        [Column("dataUltUpdate", TypeName = "datetime")]
        public DateTime? DataUltUpdate { get; set; }
        [Column("validarDescricao")]
        public bool ValidarDescricao { get; set; }
        [Column("meiaNota")]
        public bool MeiaNota { get; set; }
        [Column("naoAtualizarCustoAoImportar")]
        public bool NaoAtualizarCustoAoImportar { get; set; }
        [Column("ultimoCodigoUsado")]
        [StringLength(200)]
        public string UltimoCodigoUsado { get; set; }
        [Column("padrao")]
        public bool Padrao { get; set; }

        /// <summary>
        /// Left out of JSON because Pessoa.Fornecedores points back here, and serializing both ends
        /// would run into a reference loop.
        /// </summary>
        [JsonIgnore]
        [ForeignKey("IdFornecedores")]
        [InverseProperty("Fornecedores")]
        public Pessoa IdFornecedoresNavigation { get; set; }
    }
}
