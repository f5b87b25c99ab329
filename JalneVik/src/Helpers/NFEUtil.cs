/*
 * Recomputes a product's purchase cost from the values of its last incoming invoice. The same
 * result is written to CustoUltNotaEntrada, ValorCusto and ValorCustoAtual.
 */
using DraleRio.Models;
using System;

namespace JalneVik.Helpers
{
    public class NFEUtil
    {
        public static void IncluiUltCustoProd(Produtos p)
        {
            var valorbase = p.ValorCustoSemIpi;
            var valorBaseFrete = valorbase;
            var valorFrete = p.ValorFrete + p.ValorOutrasDespesas;

            p.ValorCustoSemIpi = valorBaseFrete;

            // ValorOutrasDespesas is used here as a percentage of the base cost and is also added
            // in full to valorFrete. For example, base 10, freight 2 and other 5 give
            // valorBaseFrete 10.5 and valorFrete 7.
            valorBaseFrete = valorBaseFrete + p.ValorOutrasDespesas / 100 * valorbase;

            decimal ipiValor = 0;
            if(p.ProdutosFornecedorIpi != null)
            {
                if(p.ProdutosFornecedorIpi.Aliquota != null)
                {
                    // IPI is charged on base plus freight: a rate of 10 on 10.5 + 7 gives 1.75, so
                    // the cost is 19.25 when there is no ST.
                    ipiValor = (decimal)p.ProdutosFornecedorIpi.Aliquota / 100 * (valorBaseFrete + valorFrete);
                }
            }

            decimal valorUnitarioSt = 0;
            if (p.ProdutosIcms != null)
            {
                if (p.ProdutosIcms.ValorUnitarioSt != null)
                {
                    valorUnitarioSt = (decimal)p.ProdutosIcms.ValorUnitarioSt;
                }
            }
            

            p.CustoUltNotaEntrada = (valorBaseFrete + ipiValor + valorUnitarioSt + valorFrete);
            // IdProdutosBaseNavigation must be loaded or this line throws. A stock quantity other
            // than 1 divides the cost, so 19.25 / 12 rounds to 1.60. Otherwise an entry quantity
            // other than 1 multiplies it. Quantities of zero or less are ignored.
            if (p.IdProdutosBaseNavigation.QuantidadeUnidadeEstoque != 1 && p.IdProdutosBaseNavigation.QuantidadeUnidadeEstoque > 0)
            {
                p.CustoUltNotaEntrada = Decimal.Round(p.CustoUltNotaEntrada / p.IdProdutosBaseNavigation.QuantidadeUnidadeEstoque, 2);
            }
            else if (p.IdProdutosBaseNavigation.QuantidadeUnidadeEntrada != 1 && p.IdProdutosBaseNavigation.QuantidadeUnidadeEntrada > 0)
            {
                p.CustoUltNotaEntrada = p.CustoUltNotaEntrada * p.IdProdutosBaseNavigation.QuantidadeUnidadeEntrada;
            }
            
            p.ValorCusto = p.CustoUltNotaEntrada;
            p.ValorCustoAtual = p.CustoUltNotaEntrada;
            
        }
    }
}
