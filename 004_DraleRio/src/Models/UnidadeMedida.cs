using System.Collections.Generic;

namespace DraleRio.Models
{
    public class UnidadeMedida
    {
        public UnidadeMedida()
        {
            ProdutosBaseCodigoUnidadeNavigation = new HashSet<ProdutosBase>();
        }

        public string CodigoUnidade { get; set; }
        public string Descricao { get; set; }

        public ICollection<ProdutosBase> ProdutosBaseCodigoUnidadeNavigation { get; set; }
    }
}
