/*
 * Maps TipoProduto as an EF Core lookup entity shaped like SituacoesProdutos: an integer key, an
 * optional description of up to 50 characters, required corFonte and corFundo strings, and the
 * Produtos rows that reference it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrameTia.ProdModels
{
    public class TipoProduto
    {
        public TipoProduto()
        {
            Produtos = new HashSet<Produtos>();
        }

        [Key]
        [Column("idTipoProduto")]
        public int IdTipoProduto { get; set; }
        [Column("descricao")]
        [StringLength(50)]
        public string Descricao { get; set; }
        /// <summary>
        /// Required makes both colour columns NOT NULL, so a new row must set both of them before
        /// saving.
        /// </summary>
        [Required]
        [Column("corFonte")]
        [StringLength(50)]
        public string CorFonte { get; set; }
        [Required]
        [Column("corFundo")]
        [StringLength(50)]
        public string CorFundo { get; set; }

        [JsonIgnore]
        [InverseProperty("IdTipoProdutoNavigation")]
        public ICollection<Produtos> Produtos { get; set; }
    }
}
