/*
 * Names a payment category and collects the products that refer to it; Produtos starts as an empty
 * set.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class CategoriaPagamento
    {
        public CategoriaPagamento()
        {
            Produtos = new HashSet<Produtos>();
        }

        public int IdCategoriasPagamento { get; set; }
        public string Descricao { get; set; }

        public ICollection<Produtos> Produtos { get; set; }
    }
}
