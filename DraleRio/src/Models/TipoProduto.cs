/*
 * Type row with a Descricao and the Produtos rows of that type, in a set created empty.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class TipoProduto
    {
        public TipoProduto()
        {
            Produtos = new HashSet<Produtos>();
        }

        public int IdTipoProduto { get; set; }
        public string Descricao { get; set; }

        public ICollection<Produtos> Produtos { get; set; }
    }
}
