/*
 * Holds a tax code and description, with a collection of linked ProdutosIssqn records that starts
 * empty rather than null.
 */
namespace DraleRio.Models
{
    using System.Collections.Generic;
    
    public class TributacaoIssqn
    {
        public TributacaoIssqn()
        {
            this.ProdutosIssqn = new HashSet<ProdutosIssqn>();
        }
    
        public string CodigoTributacaoIssqn { get; set; }
        public string Descricao { get; set; }
    
        public ICollection<ProdutosIssqn> ProdutosIssqn { get; set; }
    }
}
