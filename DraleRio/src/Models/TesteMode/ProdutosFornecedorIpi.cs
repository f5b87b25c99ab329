/*
 * IPI tax data with the same fields as ProdutosIpi, kept in a separate one-to-one record for a
 * product and linked back through IdProdutosFornecedorIpiNavigation.
 */
using System;

namespace DraleRio.Models
{
    public class ProdutosFornecedorIpi
    {
        public int IdProdutosFornecedorIpi { get; set; }
        public int IdSituacaoTributariaIpi { get; set; }
        public string CodigoEnquadramentoLegal { get; set; }
        public string ClasseEnquadramento { get; set; }
        public string CnpjProdutor { get; set; }
        public decimal? Aliquota { get; set; }
        public string CodigoSeloControle { get; set; }
        public DateTime? DataUltUpdate { get; set; }
        public  Produtos IdProdutosFornecedorIpiNavigation { get; set; }
    }
}
