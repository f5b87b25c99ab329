/*
 * Maps the Clientes table as an EF Core entity that shares its primary key with Pessoa, so each
 * row extends exactly one person row.
 */
using System;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrameTia.PessoaModels
{
    public class Clientes
    {
        [Key]
        [Column("idClientes")]
        public int IdClientes { get; set; }
        [Column("dataUltUpdate", TypeName = "datetime")]
        public DateTime? DataUltUpdate { get; set; }

        /// <summary>
        /// IdClientes is named as the foreign key, so the key column also carries the link to
        /// Pessoa.
        /// </summary>
        [JsonIgnore]
        [ForeignKey(nameof(IdClientes))]
        [InverseProperty(nameof(Pessoa.Clientes))]
        public Pessoa IdClientesNavigation { get; set; }
    }
}
