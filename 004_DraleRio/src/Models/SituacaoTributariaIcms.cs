using System.Collections.Generic;

namespace DraleRio.Models
{
    public class SituacaoTributariaIcms
    {
        public SituacaoTributariaIcms()
        {
            ProdutosIcms = new HashSet<ProdutosIcms>();
        }

        public string CodigoSituacaoTributariaIcms { get; set; }
        public string Descricao { get; set; }

        public ICollection<ProdutosIcms> ProdutosIcms { get; set; }
    }
}
