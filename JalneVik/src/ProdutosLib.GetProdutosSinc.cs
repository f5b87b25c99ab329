/*
 * Serves paged product lists for sync, NF-e, autocomplete and grade lookups. Each public method
 * that takes a QueryDado gets an IQueryable from a builder method and counts it before ordering
 * and paging, so totItens is the full match count. It then applies an optional dynamic order and
 * Skip/Take and passes the page to JsonUtil.GetResultado. GetProdutosSincAct builds the sync query
 * from a cutoff date that company settings and clock skew can move earlier, and may write supplier
 * names onto tracked entities that GetProdutosSinc then reuses. Company flags come from the first
 * Empresas row, which each method reads on its own.
 */
using Microsoft.EntityFrameworkCore;
using BrameTia.ProdModels;
using DraleRio.Models;
using JalneVik.Helpers;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using System;
using System.Linq;
using System.Linq.Dynamic.Core;

namespace JalneVik
{
    public partial class ProdutosLib
    {
        /// <summary>
        /// Returns one page of products changed after data, with totItens set to the count of all
        /// matches. With a null queryDado the whole list comes back, in IdProdutos order and
        /// without AsNoTracking.
        /// </summary>
        public ResultadoListaDado GetProdutosSinc(DateTime data, DateTime dataAgoraRef, QueryDado queryDado)
        {
            var listaFinal = GetProdutosSincAct(data, dataAgoraRef);
            // Counting before ordering and paging makes the total cover every match, not just the
            // page; the count runs as its own query.
            int totItens = listaFinal.Count();
            if (queryDado != null)
            {
                // OrdenacaoValida receives the element type and the orderby and orderbyAD strings
                // joined as they are. Only if it accepts them does the string reach the Dynamic
                // LINQ OrderBy, which replaces the IdProdutos ordering instead of adding to it.
                if (!String.IsNullOrEmpty(queryDado.orderby) && OrdenacaoValida(listaFinal.ElementType, queryDado.orderby + queryDado.orderbyAD))
                {
                    string order = queryDado.orderby + queryDado.orderbyAD;
                    listaFinal = listaFinal.OrderBy(order);
                }
                // With no orderby, paging relies on the IdProdutos ordering so that pages stay
                // stable between calls.
                // When supplier names are shown, tracking is kept so the page returns the instances
                // that already carry InfoForn.
                DraleRio.Models.Empresas emp = ObjectContext.Empresas.FirstOrDefault();
                if (emp != null && emp.ExbiriFornBuscaProd)
                {
                    // A take of 0 gives an empty page here, unlike GetProdutosGradeByCodigoPai,
                    // which treats take <= 0 as no paging.
                    listaFinal = listaFinal.Skip(queryDado.skip).Take(queryDado.take);
                }
                else
                {
                    listaFinal = listaFinal.Skip(queryDado.skip).Take(queryDado.take).AsNoTracking();
                }
            }
            // GetResultado receives the paged query, and its totItens is then replaced with the
            // count taken before paging.
            var listaF = JalneVik.Helpers.JsonUtil.GetResultado(listaFinal);
            listaF.totItens = totItens;
            return listaF;
        }

        /// <summary>
        /// Builds the product query for a sync from data but does not page it, eager-loading stock,
        /// the base product with its info, unit and supplier chain, type, tax rows, payment
        /// category and serials. A data of DateTime.MinValue means a full sync with no date filter.
        /// dataAgoraRef is compared with the server's DateTime.Now and only ever widens the window.
        /// </summary>
        public IQueryable<BrameTia.ProdModels.Produtos> GetProdutosSincAct(DateTime data, DateTime dataAgoraRef)
        {
            // ProdContext is created from token on first use and kept for later calls on this
            // instance.
            if (ProdContext == null)
            {
                ProdContext = ContextoUtil.GetProdContext(token);
            }

            DraleRio.Models.Empresas emp = ObjectContext.Empresas.FirstOrDefault();
            // With NaoAtualizarProdBusca set, an incremental cutoff moves back two days, so the
            // 10th at 12:00 becomes the 8th at 12:00. The MinValue check keeps a full sync full
            // and avoids subtracting below MinValue.
            if (emp != null && emp.NaoAtualizarProdBusca && data != DateTime.MinValue)
            {
                data = data.AddDays(-2);
            }

            IQueryable<BrameTia.ProdModels.Produtos> listaFinal;

            if (data != DateTime.MinValue)
            {
                // A cutoff in the future is pulled back to now, so changes made before it are not
                // skipped.
                if (data > DateTime.Now)
                {
                    data = DateTime.Now;
                }
                // Both skew branches move data earlier by the rounded minute gap plus one.
                // Example: a dataAgoraRef 10 minutes ahead of now gives minutos 10, then 11, so a
                // 12:00 cutoff becomes 11:49. A reference 10 minutes behind gives the same result,
                // and equal times skip both branches.
                if (dataAgoraRef > DateTime.Now)
                {
                    int minutos = Convert.ToInt32((dataAgoraRef - DateTime.Now).TotalMinutes);

                    minutos++;

                    // If the subtraction would go below DateTime.MinValue, AddMinutes throws and
                    // the catch leaves data at its previous value.
                    try
                    {
                        data = data.AddMinutes(-minutos);
                    }
                    catch
                    {

                    }


                }
                else if (dataAgoraRef < DateTime.Now)
                {
                    // The gap is taken as now minus dataAgoraRef so that minutos stays positive
                    // and data still moves earlier.
                    int minutos = Convert.ToInt32((DateTime.Now - dataAgoraRef).TotalMinutes);

                    minutos++;

                    try
                    {
                        data = data.AddMinutes(-minutos);
                    }
                    catch
                    {

                    }

                }

                if (ObjectContext.Empresas.Any(it => it.BuscaProdAdm == 1 || it.BuscaProdPdv == 1))
                {
                    // A product qualifies if its own DataUltUpdate, its base product's or its
                    // ProdutosIcms row's is null or later than data. Example: with a 10:00 cutoff,
                    // a product updated at 09:00 whose base was updated at 11:00 is included.
                    // Results are ordered by IdProdutos.
                    listaFinal = ProdContext.Produtos
                    .Include(it => it.ProdutosEstoque)
                    .Include(it => it.IdProdutosBaseNavigation)
                    .Include(it => it.IdProdutosBaseNavigation.ProdutosInfo)
                    .Include(it => it.IdProdutosBaseNavigation.CodigoUnidadeNavigation)
                    .Include(it => it.IdProdutosBaseNavigation.IdFornecedoresNavigation)
                    .Include(it => it.IdProdutosBaseNavigation.IdFornecedoresNavigation.IdFornecedoresNavigation)
                    .Include(it => it.IdTipoProdutoNavigation)
                    .Include(it => it.ProdutosIcms)
                    .Include(it => it.ProdutosIssqn)
                    .Include(it => it.ProdutosFornecedorIpi)
                    .Include(it => it.ProdutosIpi)
                    .Include(it => it.IdCategoriasPagamentoNavigation)
                    .Include(it => it.ProdutosSeriais)
                    .Where(it => it.DataUltUpdate == null
                    || it.DataUltUpdate > data ||
                    (it.IdProdutosBaseNavigation != null &&
                    (it.IdProdutosBaseNavigation.DataUltUpdate == null || it.IdProdutosBaseNavigation.DataUltUpdate > data)
                    ) ||
                    (it.ProdutosIcms != null &&
                    (it.ProdutosIcms.DataUltUpdate == null || it.ProdutosIcms.DataUltUpdate > data)
                    ))
                    .OrderBy(it => it.IdProdutos);
                }
                else
                {
                    // Uses the same include set, change filter and ordering as the branch above;
                    // keep the two in step when changing either.
                    listaFinal = ProdContext.Produtos
                    .Include(it => it.ProdutosEstoque)
                    .Include(it => it.IdProdutosBaseNavigation)
                    .Include(it => it.IdProdutosBaseNavigation.ProdutosInfo)
                    .Include(it => it.IdProdutosBaseNavigation.CodigoUnidadeNavigation)
                    .Include(it => it.IdProdutosBaseNavigation.IdFornecedoresNavigation)
                    .Include(it => it.IdProdutosBaseNavigation.IdFornecedoresNavigation.IdFornecedoresNavigation)
                    .Include(it => it.IdTipoProdutoNavigation)
                    .Include(it => it.ProdutosIcms)
                    .Include(it => it.ProdutosIssqn)
                    .Include(it => it.ProdutosFornecedorIpi)
                    .Include(it => it.ProdutosIpi)
                    .Include(it => it.IdCategoriasPagamentoNavigation)
                    .Include(it => it.ProdutosSeriais)
                    .Where(it => it.DataUltUpdate == null
                    || it.DataUltUpdate > data ||
                    (it.IdProdutosBaseNavigation != null &&
                    (it.IdProdutosBaseNavigation.DataUltUpdate == null || it.IdProdutosBaseNavigation.DataUltUpdate > data)
                    ) ||
                    (it.ProdutosIcms != null &&
                    (it.ProdutosIcms.DataUltUpdate == null || it.ProdutosIcms.DataUltUpdate > data)
                    ))
                    .OrderBy(it => it.IdProdutos);
                }
            }
            else
            {
                // Full sync: every product, with the same includes, ordered by IdProdutos.
                listaFinal = ProdContext.Produtos
                    .Include(it => it.ProdutosEstoque)
                    .Include(it => it.IdProdutosBaseNavigation)
                    .Include(it => it.IdProdutosBaseNavigation.ProdutosInfo)
                    .Include(it => it.IdProdutosBaseNavigation.CodigoUnidadeNavigation)
                    .Include(it => it.IdProdutosBaseNavigation.IdFornecedoresNavigation)
                    .Include(it => it.IdProdutosBaseNavigation.IdFornecedoresNavigation.IdFornecedoresNavigation)
                    .Include(it => it.IdTipoProdutoNavigation)
                    .Include(it => it.ProdutosIcms)
                    .Include(it => it.ProdutosIssqn)
                    .Include(it => it.ProdutosFornecedorIpi)
                    .Include(it => it.ProdutosIpi)
                    .Include(it => it.IdCategoriasPagamentoNavigation)
                    .Include(it => it.ProdutosSeriais)
                    .OrderBy(it => it.IdProdutos);
            }

            // With ExbiriFornBuscaProd set, the foreach runs the whole filtered query once, before
            // any paging, and writes the supplier's Nome into InfoForn on each loaded entity. The
            // returned query is still deferred and runs again when it is counted and paged.
            if (emp != null && emp.ExbiriFornBuscaProd)
            {
                foreach (var it in listaFinal)
                {
                    // InfoForn is left unchanged when any link in the chain from base product to
                    // supplier is null.
                    if (
                        it.IdProdutosBaseNavigation != null &&
                        it.IdProdutosBaseNavigation.IdFornecedoresNavigation != null &&
                        it.IdProdutosBaseNavigation.IdFornecedoresNavigation.IdFornecedoresNavigation != null
                        )
                    {
                        it.InfoForn = it.IdProdutosBaseNavigation.IdFornecedoresNavigation.IdFornecedoresNavigation.Nome;
                    }
                }
            }


            // Returned without paging; callers apply ordering and Skip/Take.
            return listaFinal;
        }

        /// <summary>
        /// Pages the result of the three-string GetListaProdutos overload. The page is always read
        /// with AsNoTracking, and a null queryDado returns every row.
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado GetListaProdutos(string listaProdutos, string listaOrigem, string listaIdsNFE,
            QueryDado queryDado)
        {

            var listaFinal = GetListaProdutos(listaProdutos, listaOrigem, listaIdsNFE);

            int totItens = listaFinal.Count();

            if (queryDado != null)
            {
                if (!String.IsNullOrEmpty(queryDado.orderby) && OrdenacaoValida(listaFinal.ElementType, queryDado.orderby + queryDado.orderbyAD))
                {
                    string order = queryDado.orderby + queryDado.orderbyAD;
                    listaFinal = listaFinal.OrderBy(order);
                }

                listaFinal = listaFinal.Skip(queryDado.skip).Take(queryDado.take).AsNoTracking();
            }


            var listaF = JalneVik.Helpers.JsonUtil.GetResultado(listaFinal);
            listaF.totItens = totItens;

            return listaF;
        }

        /// <summary>
        /// Uses the same count, order and page steps over GetListaProdutosByNFe(listaNFe).
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado GetListaProdutosByNFe(string listaNFe, QueryDado queryDado)
        {

            var listaFinal = GetListaProdutosByNFe(listaNFe);

            int totItens = listaFinal.Count();

            if (queryDado != null)
            {
                if (!String.IsNullOrEmpty(queryDado.orderby) && OrdenacaoValida(listaFinal.ElementType, queryDado.orderby + queryDado.orderbyAD))
                {
                    string order = queryDado.orderby + queryDado.orderbyAD;
                    listaFinal = listaFinal.OrderBy(order);
                }

                listaFinal = listaFinal.Skip(queryDado.skip).Take(queryDado.take).AsNoTracking();
            }


            var listaF = JalneVik.Helpers.JsonUtil.GetResultado(listaFinal);
            listaF.totItens = totItens;

            return listaF;
        }

        /// <summary>
        /// Uses the same count, order and page steps over GetByFiltroAutoComplete, passing IdParam,
        /// valor and lixeira through unchanged.
        /// </summary>
        public ResultadoListaDado GetProdutosByFiltroAutoComplete(int IdParam, string valor, bool lixeira, QueryDado queryDado)
        {
            var listaFinal = GetByFiltroAutoComplete(IdParam, valor, lixeira);

            int totItens = listaFinal.Count();

            if (queryDado != null)
            {
                if (!String.IsNullOrEmpty(queryDado.orderby) && OrdenacaoValida(listaFinal.ElementType, queryDado.orderby + queryDado.orderbyAD))
                {
                    string order = queryDado.orderby + queryDado.orderbyAD;
                    listaFinal = listaFinal.OrderBy(order);
                }

                listaFinal = listaFinal.Skip(queryDado.skip).Take(queryDado.take).AsNoTracking();
            }

            var listaF = JalneVik.Helpers.JsonUtil.GetResultado(listaFinal);
            listaF.totItens = totItens;

            return listaF;
        }

        /// <summary>
        /// Uses the same count, order and page steps over GetProdFornByFiltroAutoComplete, which
        /// also receives idFornecedor.
        /// </summary>
        public ResultadoListaDado GetProdutosFornByFiltroAutoComplete(int IdParam, string valor, int idFornecedor, bool lixeira,
            QueryDado queryDado)
        {
            var listaFinal = GetProdFornByFiltroAutoComplete(IdParam, valor, idFornecedor, lixeira);

            int totItens = listaFinal.Count();

            if (queryDado != null)
            {
                if (!String.IsNullOrEmpty(queryDado.orderby) && OrdenacaoValida(listaFinal.ElementType, queryDado.orderby + queryDado.orderbyAD))
                {
                    string order = queryDado.orderby + queryDado.orderbyAD;
                    listaFinal = listaFinal.OrderBy(order);
                }

                listaFinal = listaFinal.Skip(queryDado.skip).Take(queryDado.take).AsNoTracking();
            }

            var listaF = JalneVik.Helpers.JsonUtil.GetResultado(listaFinal);
            listaF.totItens = totItens;

            return listaF;
        }

        /// <summary>
        /// Pages grade products for the parent code in queryDado.valor. queryDado is read before
        /// its null check, so it must not be null.
        /// </summary>
        public ResultadoListaDado GetProdutosGradeByCodigoPai(QueryDado queryDado)
        {
            var listaFinal = GetProdutosGradeByCodigoPai(queryDado.valor);

            int totItens = listaFinal.Count();

            if (queryDado != null)
            {
                if (!String.IsNullOrEmpty(queryDado.orderby) && OrdenacaoValida(listaFinal.ElementType, queryDado.orderby + queryDado.orderbyAD))
                {
                    string order = queryDado.orderby + queryDado.orderbyAD;
                    listaFinal = listaFinal.OrderBy(order);
                }

                // A take of zero or less returns every match and ignores skip, still without
                // tracking.
                if (queryDado.take <= 0)
                {
                    listaFinal = listaFinal.AsNoTracking();
                }
                else
                {
                    listaFinal = listaFinal.Skip(queryDado.skip).Take(queryDado.take).AsNoTracking();
                }
            }

            var listaF = JalneVik.Helpers.JsonUtil.GetResultado(listaFinal);
            listaF.totItens = totItens;

            return listaF;
        }
    }
}
