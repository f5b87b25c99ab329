/*
 * Department record with the same shape as Categorias: a description, two color strings and an
 * image field. It holds the products and product-info rows whose IdDepartamentos points at it.
 */
using System.Collections.Generic;

namespace TesteMode.Models
{
    public class Departamentos
    {
        public Departamentos()
        {
            Produtos = new HashSet<Produtos>();
            ProdutosInfo = new HashSet<ProdutosInfo>();
        }

        public int IdDepartamentos { get; set; }
        public string Descricao { get; set; }
        public string CorFonte { get; set; }
        public string CorFundo { get; set; }
        public string IduImg { get; set; }

        public ICollection<Produtos> Produtos { get; set; }
        public ICollection<ProdutosInfo> ProdutosInfo { get; set; }
    }
}
