using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace BrameTia.PessoaModels
{
    /// <summary>
    /// A product price kept for one person: the wholesale, promotional and sale values that apply
    /// to that person instead of the product's own.
    /// </summary>
    public partial class PessoaProdutos
    {
        [Key]
        [Column("idPessoaProdutos")]
        public int IdPessoaProdutos { get; set; }
        [Column("idPessoa")]
        public int IdPessoa { get; set; }
        [Column("idProdutos")]
        public int IdProdutos { get; set; }
        [Column("valorVenda", TypeName = "decimal(20, 10)")]
        public decimal ValorVenda { get; set; }
        [Column("valorAtacado", TypeName = "decimal(20, 10)")]
        public decimal ValorAtacado { get; set; }
        [Column("valorPromocional", TypeName = "decimal(20, 10)")]
        public decimal ValorPromocional { get; set; }

        /// <summary>
        /// Left out of JSON because Pessoa.PessoaProdutos would loop back here.
        /// </summary>
        [JsonIgnore]
        [ForeignKey("IdPessoa")]
        [InverseProperty("PessoaProdutos")]
        public Pessoa IdPessoaNavigation { get; set; }
    }
}
