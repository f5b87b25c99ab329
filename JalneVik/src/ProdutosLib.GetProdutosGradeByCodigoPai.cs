/*
 * Builds a deferred query for every product whose `CodigoProdutoPai` equals the given text, sorted
 * by base description. It eagerly loads base data, suppliers, stock, videos, info, tax records,
 * unit and situation. Unlike the autocomplete query, it applies no sellable or situation filter,
 * so products in any situation are returned.
 */
using Microsoft.EntityFrameworkCore;
using BrameTia.ProdModels;
using JalneVik.Helpers;
using System.Linq;

namespace JalneVik
{
    public partial class ProdutosLib
    {
        public IQueryable<Produtos> GetProdutosGradeByCodigoPai(string valor)
        {
            // The context is created on first use and then shared through `ProdContext` with the
            // other query methods of this class.
            if (ProdContext == null)
            {
                ProdContext = ContextoUtil.GetProdContext(token);
            }

            var it = ProdContext.Produtos
                  .Include(it => it.IdProdutosBaseNavigation)
                  .Include(it => it.IdProdutosBaseNavigation.IdFornecedoresNavigation)
                  .Include(it => it.IdProdutosBaseNavigation.IdFornecedoresNavigation.IdFornecedoresNavigation)
                  .Include(it => it.ProdutosEstoque)
                  .Include(it => it.IdProdutosBaseNavigation.ProdutosVideos)
                  .Include(it => it.IdProdutosBaseNavigation.ProdutosInfo)
                  .Include(it => it.IdDepartamentosNavigation)
                  .Include(it => it.IdCategoriasNavigation)
                  .Include(it => it.ProdutosIcms)
                  .Include(it => it.ProdutosIcms.CodigoSituacaoTributariaIcmsNavigation)
                  .Include(it => it.ProdutosIssqn)
                  .Include(it => it.ProdutosFornecedorIpi)
                  .Include(it => it.ProdutosIpi)
                  .Include(it => it.IdProdutosBaseNavigation.CodigoUnidadeNavigation)
                  .Include(it => it.ProdutosIssqn.CodigoTributacaoIssqnNavigation)
                  .Include(it => it.IdSituacoesProdutoNavigation)
                  .Where(it => it.CodigoProdutoPai == valor)
                  .OrderBy(it => it.IdProdutosBaseNavigation.Descricao);


            // Nothing runs until the caller enumerates the result, and the context must still be
            // open when it does.
            return it;

        }

    }
}
