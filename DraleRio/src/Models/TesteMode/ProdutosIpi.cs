/*
 * IPI tax data for one product, reached through Produtos.ProdutosIpi and linked back through
 * IdProdutosIpiNavigation; ProdutosFornecedorIpi repeats this field layout.
 */
using System;

namespace DraleRio.Models
{
    public class ProdutosIpi
    {
        public int IdProdutosIpi { get; set; }
        public int IdSituacaoTributariaIpi { get; set; }
        public string CodigoEnquadramentoLegal { get; set; }
        public string ClasseEnquadramento { get; set; }
        public string CnpjProdutor { get; set; }
        public decimal? Aliquota { get; set; }
        public string CodigoSeloControle { get; set; }
        public DateTime? DataUltUpdate { get; set; }

        public  Produtos IdProdutosIpiNavigation { get; set; }
    }
}
