using System.Collections.Generic;

namespace DraleRio.Models
{
    public class TributacaoIssqn
    {
        public TributacaoIssqn()
        {
            ProdutosIssqn = new HashSet<ProdutosIssqn>();
        }

        public string CodigoTributacaoIssqn { get; set; }

        public ICollection<ProdutosIssqn> ProdutosIssqn { get; set; }
    }
}
