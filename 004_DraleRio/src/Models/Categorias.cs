using System.Collections.Generic;

namespace DraleRio.Models
{
    public class Categorias
    {
        public Categorias()
        {
            Produtos = new HashSet<Produtos>();
        }

        public int IdCategorias { get; set; }
        public string Descricao { get; set; }
        public string CorFonte { get; set; }
        public string CorFundo { get; set; }

        public ICollection<Produtos> Produtos { get; set; }
    }
}
