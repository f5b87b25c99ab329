/*
 * Groups the products that refer to one composition; the set starts empty so products can be
 * added.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class ComposicaoProdutos
    {
        public ComposicaoProdutos()
        {
            Produtos = new HashSet<Produtos>();
        }

        public int IdComposicaoProdutos { get; set; }

        public ICollection<Produtos> Produtos { get; set; }
    }
}
