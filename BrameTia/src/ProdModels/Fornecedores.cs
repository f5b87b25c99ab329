/*
 * Maps a supplier row to an Entity Framework entity. Its key, IdFornecedores, is also the foreign
 * key to Pessoa, so each supplier shares its identifier with one person record. Most flags are
 * nullable booleans, so an unset value is kept apart from false. Supplied base products are
 * reached through the ProdutosBase collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace BrameTia.ProdModels
{
    public partial class Fornecedores
    {
        public Fornecedores()
        {
            ProdutosBase = new HashSet<ProdutosBase>();
        }

        [Key]
        [Column("idFornecedores")]
        public int IdFornecedores { get; set; }
        [Column("dataUltUpdate", TypeName = "datetime")]
        public DateTime? DataUltUpdate { get; set; }
        [Column("validarDescricao")]
        public bool? ValidarDescricao { get; set; }
        [Column("meiaNota")]
        public bool? MeiaNota { get; set; }
        [Column("naoAtualizarCustoAoImportar")]
        public bool? NaoAtualizarCustoAoImportar { get; set; }
        [Column("ultimoCodigoUsado")]
        [StringLength(200)]
        public string UltimoCodigoUsado { get; set; }
        [Column("padrao")]
        public bool? Padrao { get; set; }
        /// <summary>
        /// With no StringLength attribute, this column is not length-limited in the model, unlike
        /// UltimoCodigoUsado.
        /// </summary>
        [Column("codigoFornecedorOrigem")]
        public string CodigoFornecedorOrigem { get; set; }

        /// <summary>
        /// The primary key doubles as the foreign key here. This reference has no JsonIgnore, so
        /// the linked person is serialized with the supplier.
        /// </summary>
        [ForeignKey("IdFornecedores")]
        [InverseProperty("Fornecedores")]
        public Pessoa IdFornecedoresNavigation { get; set; }
        /// <summary>
        /// JsonIgnore keeps the supplied base products out of JSON.
        /// </summary>
        [JsonIgnore]
        [InverseProperty("IdFornecedoresNavigation")]
        public ICollection<ProdutosBase> ProdutosBase { get; set; }
    }
}
