/*
 * ISSQN tax data for one product, linked back through IdProdutosIssqnNavigation. Its taxation kind
 * is chosen by the string code CodigoTributacaoIssqn and its TributacaoIssqn navigation.
 */
using System;

namespace DraleRio.Models
{
    public class ProdutosIssqn
    {
        public int IdProdutosIssqn { get; set; }
        public string CodigoTributacaoIssqn { get; set; }
        public decimal? Aliquota { get; set; }
        public int? CodigoServicosIssqn { get; set; }
        public DateTime? DataUltUpdate { get; set; }
        public TributacaoIssqn CodigoTributacaoIssqnNavigation { get; set; }
        public Produtos IdProdutosIssqnNavigation { get; set; }
    }
}
