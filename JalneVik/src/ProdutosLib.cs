/*
 * Serves product lookups and batch updates over a data context obtained from the caller's token.
 * The constructor builds that context once, and every method on the instance queries it. Queries
 * load products or invoice items with the needed related data and turn the rows into a list or
 * single-object result. Any exception is caught and returned as an error result rather than
 * thrown. Batch updates are handed to a generic list routine, along with validation, insert and
 * update methods looked up by name.
 */
using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using DraleRio.Models;
using System.Collections.Generic;
using BraroRel.ResultModels;
using BravaRen.PostModels;
using System.ComponentModel.DataAnnotations;
using BrameTia.ProdModels;
using DraleRio.MyModels;
using JalneVik.Helpers;
using BraroRel.QueryModels;
using Produtos = DraleRio.Models.Produtos;

namespace JalneVik
{
    public partial class ProdutosLib
    {
        /// <summary>
        /// Kept after construction because AtualizarLista passes it on to the generic update
        /// routine.
        /// </summary>
        private string token;
        private DadosEntities ObjectContext;
        private ProdContext ProdContext;

        public ProdutosLib(string token)
        {
            this.token = token;
            // The context is created once here, so every query and update on this instance uses
            // the same token's context.
            ObjectContext = ContextoUtil.GetDadosContext(token);
        }

        public ResultadoListaDado AtualizarLista(List<PostDado> lista)
        {
            try
            {
                // The three methods are looked up by name on every call, so renaming the target
                // helper classes breaks this lookup.
                var metodoValidacao = CoreUtil.GetMetodoValidar("ProdutosValidation");
                var metodoInsert = CoreUtil.GetMetodoInsert("Helpers.ProdutosUtil");
                var metodoUpdate = CoreUtil.GetMetodoUpdate("Helpers.ProdutosUtil");

                // The entity type tells the generic routine which table the posted items belong
                // to.
                return lista.AtualizarLista(typeof(Produtos), ObjectContext, token, metodoValidacao, metodoInsert, metodoUpdate).GetResultado();
            }
            catch (ValidationException ex)
            {
                // This handler must come before the general Exception handler so that validation
                // failures get their own error result instead of the generic one.
                return ex.GetErrosValidacao();
            }
            catch (Exception ex)
            {
                return ex.GetErros();
            }
        }

        public ResultadoObjDado GetProdutosById(QueryDado queryDado)
        {
            try
            {
                // The TryParse result is ignored, so a null or non-numeric valor leaves id at 0
                // and the query searches for IdProdutos == 0.
                Int32.TryParse(queryDado.valor, out int id);

                // Loads the full product graph: base product, supplier, taxes, stock, media,
                // classification and status. ThenInclude applies only to the ICMS navigation just
                // before it. FirstOrDefault returns only one row, or null when nothing matches.
                return ObjectContext.Produtos
                .Include(it => it.IdProdutosBaseNavigation.IdFornecedoresNavigation.IdFornecedoresNavigation)
                .Include(it => it.IdTipoProdutoNavigation)
                .Include(it => it.IdProdutosBaseNavigation)
                .Include(it => it.ProdutosEstoque)
                .Include(it => it.IdProdutosBaseNavigation.ProdutosVideos)
                .Include(it => it.IdProdutosBaseNavigation.ProdutosInfo)
                .Include(it => it.IdDepartamentosNavigation)
                .Include(it => it.IdCategoriasNavigation)
                .Include(it => it.ProdutosIcms)
                    .ThenInclude(it => it.CodigoSituacaoTributariaIcmsNavigation)
                .Include(it => it.ProdutosIssqn)
                .Include(it => it.ProdutosFornecedorIpi)
                .Include(it => it.ProdutosIpi)
                .Include(it => it.IdProdutosBaseNavigation.CodigoUnidadeNavigation)
                .Include(it => it.ProdutosIssqn.CodigoTributacaoIssqnNavigation)
                .Include(it => it.IdSituacoesProdutoNavigation)
                .Include(it => it.IdComposicaoProdutosNavigation)
                .FirstOrDefault(it => it.IdProdutos == id)
                .GetResultadoObj();
            }
            catch (Exception ex)
            {
                return ex.GetErrosObj();
            }
        }

        public ResultadoObjDado GetProdutosByCod(QueryDado queryDado)
        {
            try
            {
                // Loads the same graph as GetProdutosById, but matches the base product's Codigo
                // string. Only the first match is returned, while GetProdutosByCodigo returns
                // every match.
                return ObjectContext.Produtos
                .Include(it => it.IdProdutosBaseNavigation.IdFornecedoresNavigation.IdFornecedoresNavigation)
                .Include(it => it.IdTipoProdutoNavigation)
                .Include(it => it.IdProdutosBaseNavigation)
                .Include(it => it.ProdutosEstoque)
                .Include(it => it.IdProdutosBaseNavigation.ProdutosVideos)
                .Include(it => it.IdProdutosBaseNavigation.ProdutosInfo)
                .Include(it => it.IdDepartamentosNavigation)
                .Include(it => it.IdCategoriasNavigation)
                .Include(it => it.ProdutosIcms)
                    .ThenInclude(it => it.CodigoSituacaoTributariaIcmsNavigation)
                .Include(it => it.ProdutosIssqn)
                .Include(it => it.ProdutosFornecedorIpi)
                .Include(it => it.ProdutosIpi)
                .Include(it => it.IdProdutosBaseNavigation.CodigoUnidadeNavigation)
                .Include(it => it.ProdutosIssqn.CodigoTributacaoIssqnNavigation)
                .Include(it => it.IdSituacoesProdutoNavigation)
                .Include(it => it.IdComposicaoProdutosNavigation)
                .FirstOrDefault(it => it.IdProdutosBaseNavigation.Codigo == queryDado.valor)
                .GetResultadoObj();
            }
            catch (Exception ex)
            {
                return ex.GetErrosObj();
            }
        }

        public ResultadoListaDado GetProdutosByCodigo(QueryDado queryDado)
        {
            try
            {
                // Loads only stock with each product and returns all products that share the base
                // code.
                return ObjectContext.Produtos
                .Include(it => it.ProdutosEstoque)
                .Where(it => it.IdProdutosBaseNavigation.Codigo == queryDado.valor).GetResultado();
            }
            catch (Exception ex)
            {
                return ex.GetErros();
            }
        }

        public ResultadoListaDado GetProdutosByCodigoEAN(QueryDado queryDado)
        {
            try
            {
                IQueryable<Produtos> query = null;

                // An empty or null EAN skips the database entirely, so null is passed on to
                // GetResultado.
                if (!string.IsNullOrEmpty(queryDado.valor))
                {
                    query = ObjectContext.Produtos
                    .Include(it => it.ProdutosEstoque)
                    .Where(it => it.IdProdutosBaseNavigation.CodigoEan == queryDado.valor);
                }

                return query.GetResultado();
            }
            catch (Exception ex)
            {
                return ex.GetErros();
            }
        }

        public ResultadoListaDado GetProdForn(string codigoForn, int idFornecedor, Int32 idProduto, QueryDado queryDado)
        {
            try
            {
                // Finds other products that have the same supplier code and supplier, and leaves
                // out idProduto itself.
                return ObjectContext.Produtos
                    .Include(it => it.IdProdutosBaseNavigation)
                    .Include(it => it.ProdutosEstoque)
                    .Where(it => it.IdProdutosBaseNavigation != null && it.IdProdutosBaseNavigation.CodigoFornecedor == codigoForn && it.IdProdutosBaseNavigation.IdFornecedores == idFornecedor && it.IdProdutos != idProduto).GetResultado();
            }
            catch (Exception ex)
            {
                return ex.GetErros();
            }
        }

        public ResultadoListaDado GetItensNFEByProduto(string codigoProdForn, int idFornecedor, QueryDado queryDado)
        {
            try
            {
                // An item matches when the invoice issuer or the item's own supplier field equals
                // idFornecedor. Results are ordered newest invoice first.
                return ObjectContext.ItensNfe
                    .Include(it => it.IdNfeNavigation)
                    .Where(it => it.CodigoProduto == codigoProdForn && (it.IdNfeNavigation.IdPessoaEmitente == idFornecedor || it.IdFornecedorProd == idFornecedor))
                    .OrderByDescending(it => it.IdNfeNavigation.DataEmissao)
                    .Skip(queryDado.skip * queryDado.take)
                    .Take(queryDado.take).GetResultado();
            }
            catch (Exception ex)
            {
                return ex.GetErros();
            }
        }

        public ResultadoListaDado GetEstoqueGradeByCodigo(QueryDado queryDado)
        {
            try
            {
                IQueryable<Produtos> query = null;

                // Selects the variant products whose parent code equals valor.
                query = ObjectContext.Produtos
                .Include(it => it.IdProdutosBaseNavigation)
                .Include(it => it.ProdutosEstoque)
                .Where(it => it.CodigoProdutoPai == queryDado.valor);

                decimal estoque = 0;

                // Enumerating runs the query and adds up the stock in memory. The Include above
                // loads ProdutosEstoque for each row. With no matching variants the total stays 0.
                foreach (var item in query)
                {
                    estoque += item.ProdutosEstoque.Estoque;
                }

                var lista = new List<GradeProdutoDado>();

                // The result always has a single row with id 1 that holds the combined stock. For
                // example, variants with stock 3 and 5 give one row with estoque 8.
                var item1 = new GradeProdutoDado()
                {
                    id = 1,
                    estoque = estoque
                };
                lista.Add(item1);

                return lista.GetResultado();
            }
            catch (Exception ex)
            {
                return ex.GetErros();
            }
        }
    }
}
