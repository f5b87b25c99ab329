/*
 * Maps one account row per person for Entity Framework: key, owner id, opening and closing dates,
 * debit and credit totals and balance, plus a navigation to the owning Pessoa.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace BrameTia.PessoaModels
{
    public class PessoaConta
    {
        [Key]
        [Column("idPessoaConta")]
        public int IdPessoaConta { get; set; }
        [Column("idPessoa")]
        public int IdPessoa { get; set; }
        [Column("dataAbertura", TypeName = "datetime")]
        public DateTime DataAbertura { get; set; }
        /// <summary>
        /// Nullable, so an account can be stored without a closing date.
        /// </summary>
        [Column("dataFechamento", TypeName = "datetime")]
        public DateTime? DataFechamento { get; set; }
        /// <summary>
        /// decimal(20, 10) keeps 10 digits before and 10 after the decimal point.
        /// </summary>
        [Column("totalDebitos", TypeName = "decimal(20, 10)")]
        public decimal TotalDebitos { get; set; }
        [Column("totalCreditos", TypeName = "decimal(20, 10)")]
        public decimal TotalCreditos { get; set; }
        [Column("saldo", TypeName = "decimal(20, 10)")]
        public decimal Saldo { get; set; }

        /// <summary>
        /// Skipped by Json.NET serialization; linked through IdPessoa to Pessoa's PessoaConta
        /// member.
        /// </summary>
        [JsonIgnore]
        [ForeignKey("IdPessoa")]
        [InverseProperty("PessoaConta")]
        public Pessoa IdPessoaNavigation { get; set; }
    }
}
