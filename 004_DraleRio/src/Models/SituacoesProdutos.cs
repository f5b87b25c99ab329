using System.Collections.Generic;

namespace DraleRio.Models
{
    public class SituacoesProdutos
    {
        public SituacoesProdutos()
        {
            Produtos = new HashSet<Produtos>();
        }

        public int IdSituacoesProdutos { get; set; }
        public string Descricao { get; set; }
        public string CorFonte { get; set; }
        public string CorFundo { get; set; }

        public ICollection<Produtos> Produtos { get; set; }
    }
}
