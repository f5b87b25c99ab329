/*
 * Product category record with a description, two color strings and an image field. It holds the
 * products and product-info rows that point at it through their IdCategorias fields.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class Categorias
    {
        public Categorias()
        {
            Produtos = new HashSet<Produtos>();
            ProdutosInfo = new HashSet<ProdutosInfo>();
        }

        public int IdCategorias { get; set; }
        public string Descricao { get; set; }
        public string CorFonte { get; set; }
        public string CorFundo { get; set; }
        public string IduImg { get; set; }

        public ICollection<Produtos> Produtos { get; set; }
        public ICollection<ProdutosInfo> ProdutosInfo { get; set; }
    }
}
