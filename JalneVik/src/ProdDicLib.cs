/*
 * Serves paged, searchable lists from a set of product lookup tables and passes posted rows for
 * most of them to a shared updater. Each instance holds one database context, opened from the
 * token given to the constructor, and every method reads or writes through that context. A Get
 * method filters on Descricao and counts the matches. It then orders and pages the query, wraps
 * the rows with JsonUtil.GetResultado and stores the pre-paging count in totItens. Client sort
 * text is checked by OrdenacaoValida before Dynamic LINQ parses it, and two Get methods write to
 * the database before they read.
 */
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QRCoder;
using DraleRio.Models;
using JalneVik.Helpers;
using BravaRen.PostModels;
using BraroRel.ResultModels;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Net.Http;
using System.Reflection;

namespace JalneVik
{
    /// <summary>
    /// Every method goes through the single context field, so all calls made on one instance share
    /// that context and whatever entities it tracks.
    /// </summary>
    public class ProdDicLib
    {
        string token;
        /// <summary>
        /// Set once in the constructor and read by every query, Add and SaveChanges below. Entities
        /// loaded through a tracking query stay attached to it for later calls on the same
        /// instance.
        /// </summary>
        private DadosEntities ObjectContext;

        public ProdDicLib(string token)
        {
            // The context comes from ContextoUtil for the token argument, so which data an
            // instance reads and writes depends on that token.
            this.ObjectContext = ContextoUtil.GetDadosContext(token);
        }

        /// <summary>
        /// A null queryDado skips filtering, ordering and paging, so the whole table comes back and
        /// totItens equals its row count.
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado GetDepartamentos(BraroRel.QueryModels.QueryDado queryDado)
        {
            int totItens;
            var objList = this.ObjectContext.Departamentos.AsQueryable();

            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.valor))
                {
                    // Contains becomes a substring match in the database query; a null or empty
                    // valor leaves the list unfiltered.
                    objList = objList.Where(it => it.Descricao.Contains(queryDado.valor)); ;
                }
            }

            // Counted after filtering but before ordering and paging, so totItens is the number of
            // matching rows, not the size of the page returned.
            totItens = objList.Count();
            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.orderby))
                {
                    // The direction text is appended with no separator, so orderbyAD must carry
                    // its own leading space: orderby Descricao with orderbyAD " desc" gives
                    // "Descricao desc", while "desc" alone gives "Descricaodesc", which matches no
                    // property and throws.
                    var orderByTxt = queryDado.orderby + queryDado.orderbyAD;
                    // OrdenacaoValida throws ArgumentException for text it cannot match to
                    // properties and directions. Nothing here catches it, so it leaves the method.
                    // A string that passes is then parsed by Dynamic LINQ.
                    objList = objList.OrderBy(OrdenacaoValida(objList, orderByTxt));
                }
                else
                {
                    // Without a requested order, rows are sorted by description so that Skip and
                    // Take see the same sequence on every call.
                    objList = objList.OrderBy(it => it.Descricao);
                }
                // skip is a page index, not a row count: skip 2 with take 20 passes over 40 rows
                // and returns rows 41 to 60, and take 0 returns no rows. AsNoTracking keeps the
                // returned entities out of the shared context.
                objList = objList.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();

            }

            // The query runs inside JsonUtil.GetResultado. The totItens it sets is then
            // overwritten with the count taken before paging.
            ResultadoListaDado resultadoLista = JsonUtil.GetResultado(objList, 0);
            resultadoLista.totItens = totItens;

            return resultadoLista;
        }
        /// <summary>
        /// Hands the posted rows to ContextoUtil.AtualizarLista, with the entity type naming the
        /// table to change. Any exception becomes an error result from JsonUtil.GetErros instead of
        /// reaching the caller.
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado AtualizarListaDept(List<PostDado> lista)
        {
            try
            {
                return JsonUtil.GetResultado(ContextoUtil.AtualizarLista(lista, typeof(Departamentos), this.ObjectContext), 0);
            }
            catch (Exception exc)
            {
                return JsonUtil.GetErros(exc);
            }
        }


        /// <summary>
        /// Same filter, count, order and page flow as GetDepartamentos, against the Cores set.
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado GetCores(BraroRel.QueryModels.QueryDado queryDado)
        {
            int totItens;
            var objList = this.ObjectContext.Cores.AsQueryable();

            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.valor))
                {
                    objList = objList.Where(it => it.Descricao.Contains(queryDado.valor)); ;
                }
            }

            // The total is taken from the filtered query before Skip and Take, as in every Get
            // method here.
            totItens = objList.Count();
            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.orderby))
                {
                    var orderByTxt = queryDado.orderby + queryDado.orderbyAD;
                    objList = objList.OrderBy(OrdenacaoValida(objList, orderByTxt));
                }
                else
                {
                    objList = objList.OrderBy(it => it.Descricao);
                }
                // Page index times page size gives the number of rows skipped; ordering was
                // applied just above, so pages do not overlap.
                objList = objList.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();

            }

            ResultadoListaDado resultadoLista = JsonUtil.GetResultado(objList, 0);
            resultadoLista.totItens = totItens;

            return resultadoLista;
        }
        /// <summary>
        /// Same catch-and-wrap pattern as AtualizarListaDept; only the entity type differs.
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado AtualizarListaCores(List<PostDado> lista)
        {
            try
            {
                return JsonUtil.GetResultado(ContextoUtil.AtualizarLista(lista, typeof(Cores), this.ObjectContext), 0);
            }
            catch (Exception exc)
            {
                return JsonUtil.GetErros(exc);
            }
        }



        /// <summary>
        /// Lists Fabricantes rows with the shared search, count and paging steps.
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado GetFabricantes(BraroRel.QueryModels.QueryDado queryDado)
        {
            int totItens;
            var objList = this.ObjectContext.Fabricantes.AsQueryable();

            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.valor))
                {
                    objList = objList.Where(it => it.Descricao.Contains(queryDado.valor)); ;
                }
            }

            totItens = objList.Count();
            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.orderby))
                {
                    var orderByTxt = queryDado.orderby + queryDado.orderbyAD;
                    // An unknown column name in the client's order text throws here before any
                    // rows are read.
                    objList = objList.OrderBy(OrdenacaoValida(objList, orderByTxt));
                }
                else
                {
                    objList = objList.OrderBy(it => it.Descricao);
                }
                objList = objList.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();
            }

            ResultadoListaDado resultadoLista = JsonUtil.GetResultado(objList, 0);
            resultadoLista.totItens = totItens;

            return resultadoLista;
        }
        /// <summary>
        /// Update path for Fabricantes; errors come back inside the result object, not as
        /// exceptions.
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado AtualizarListaFabricantes(List<PostDado> lista)
        {
            try
            {
                return JsonUtil.GetResultado(ContextoUtil.AtualizarLista(lista, typeof(Fabricantes), this.ObjectContext), 0);
            }
            catch (Exception exc)
            {
                return JsonUtil.GetErros(exc);
            }
        }

        /// <summary>
        /// Same flow for Marcas; with a null queryDado the result is unordered and unpaged.
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado GetMarcas(BraroRel.QueryModels.QueryDado queryDado)
        {
            int totItens;
            var objList = this.ObjectContext.Marcas.AsQueryable();

            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.valor))
                {
                    objList = objList.Where(it => it.Descricao.Contains(queryDado.valor)); ;
                }
            }

            totItens = objList.Count();
            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.orderby))
                {
                    var orderByTxt = queryDado.orderby + queryDado.orderbyAD;
                    objList = objList.OrderBy(OrdenacaoValida(objList, orderByTxt));
                }
                else
                {
                    objList = objList.OrderBy(it => it.Descricao);
                }
                // Paging is applied only when queryDado is present, so AsNoTracking is applied
                // only on this path.
                objList = objList.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();
            }

            ResultadoListaDado resultadoLista = JsonUtil.GetResultado(objList, 0);
            resultadoLista.totItens = totItens;

            return resultadoLista;
        }
        /// <summary>
        /// Posted Marcas rows go to the shared updater; the typeof argument is what ties the list
        /// to this table.
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado AtualizarListaMarcas(List<PostDado> lista)
        {
            try
            {
                return JsonUtil.GetResultado(ContextoUtil.AtualizarLista(lista, typeof(Marcas), this.ObjectContext), 0);
            }
            catch (Exception exc)
            {
                return JsonUtil.GetErros(exc);
            }
        }



        /// <summary>
        /// Lists Modelos rows; valor narrows both the page and totItens, since the count follows
        /// the filter.
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado GetModelos(BraroRel.QueryModels.QueryDado queryDado)
        {
            int totItens;
            var objList = this.ObjectContext.Modelos.AsQueryable();

            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.valor))
                {
                    objList = objList.Where(it => it.Descricao.Contains(queryDado.valor)); ;
                }
            }

            totItens = objList.Count();
            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.orderby))
                {
                    var orderByTxt = queryDado.orderby + queryDado.orderbyAD;
                    objList = objList.OrderBy(OrdenacaoValida(objList, orderByTxt));
                }
                else
                {
                    objList = objList.OrderBy(it => it.Descricao);
                }
                objList = objList.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();
            }

            ResultadoListaDado resultadoLista = JsonUtil.GetResultado(objList, 0);
            resultadoLista.totItens = totItens;

            return resultadoLista;
        }
        /// <summary>
        /// Update path for Modelos, wrapped the same way as the other AtualizarLista methods.
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado AtualizarListaModelos(List<PostDado> lista)
        {
            try
            {
                return JsonUtil.GetResultado(ContextoUtil.AtualizarLista(lista, typeof(Modelos), this.ObjectContext), 0);
            }
            catch (Exception exc)
            {
                return JsonUtil.GetErros(exc);
            }
        }


        /// <summary>
        /// Same flow for Tamanhos.
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado GetTamanhos(BraroRel.QueryModels.QueryDado queryDado)
        {
            int totItens;
            var objList = this.ObjectContext.Tamanhos.AsQueryable();

            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.valor))
                {
                    objList = objList.Where(it => it.Descricao.Contains(queryDado.valor)); ;
                }
            }

            totItens = objList.Count();
            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.orderby))
                {
                    var orderByTxt = queryDado.orderby + queryDado.orderbyAD;
                    // Multiple sort keys are allowed, such as "Descricao asc, Id desc"; each is
                    // checked separately by OrdenacaoValida.
                    objList = objList.OrderBy(OrdenacaoValida(objList, orderByTxt));
                }
                else
                {
                    objList = objList.OrderBy(it => it.Descricao);
                }
                objList = objList.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();

            }

            ResultadoListaDado resultadoLista = JsonUtil.GetResultado(objList, 0);
            resultadoLista.totItens = totItens;

            return resultadoLista;
        }
        /// <summary>
        /// Update path for Tamanhos rows.
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado AtualizarListaTamanhos(List<PostDado> lista)
        {
            try
            {
                return JsonUtil.GetResultado(ContextoUtil.AtualizarLista(lista, typeof(Tamanhos), this.ObjectContext), 0);
            }
            catch (Exception exc)
            {
                return JsonUtil.GetErros(exc);
            }
        }

        /// <summary>
        /// Same flow for Categorias.
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado GetCategorias(BraroRel.QueryModels.QueryDado queryDado)
        {
            int totItens;
            var objList = this.ObjectContext.Categorias.AsQueryable();

            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.valor))
                {
                    objList = objList.Where(it => it.Descricao.Contains(queryDado.valor)); ;
                }
            }

            totItens = objList.Count();
            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.orderby))
                {
                    var orderByTxt = queryDado.orderby + queryDado.orderbyAD;
                    objList = objList.OrderBy(OrdenacaoValida(objList, orderByTxt));
                }
                else
                {
                    objList = objList.OrderBy(it => it.Descricao);
                }
                objList = objList.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();

            }

            ResultadoListaDado resultadoLista = JsonUtil.GetResultado(objList, 0);
            resultadoLista.totItens = totItens;

            return resultadoLista;
        }
        /// <summary>
        /// Update path for Categorias; a failure anywhere in AtualizarLista is turned into the
        /// error result.
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado AtualizarListaCategorias(List<PostDado> lista)
        {
            try
            {
                return JsonUtil.GetResultado(ContextoUtil.AtualizarLista(lista, typeof(Categorias), this.ObjectContext), 0);
            }
            catch (Exception exc)
            {
                return JsonUtil.GetErros(exc);
            }
        }


        /// <summary>
        /// Same flow for CategoriaPagamento.
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado GetCategoriaPagamento(BraroRel.QueryModels.QueryDado queryDado)
        {
            int totItens;
            var objList = this.ObjectContext.CategoriaPagamento.AsQueryable();

            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.valor))
                {
                    objList = objList.Where(it => it.Descricao.Contains(queryDado.valor)); ;
                }
            }

            totItens = objList.Count();
            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.orderby))
                {
                    var orderByTxt = queryDado.orderby + queryDado.orderbyAD;
                    objList = objList.OrderBy(OrdenacaoValida(objList, orderByTxt));
                }
                else
                {
                    objList = objList.OrderBy(it => it.Descricao);
                }
                objList = objList.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();
            }

            ResultadoListaDado resultadoLista = JsonUtil.GetResultado(objList, 0);
            resultadoLista.totItens = totItens;

            return resultadoLista;
        }
        /// <summary>
        /// Update path for CategoriaPagamento rows.
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado AtualizarListaCategoriaPagamento(List<PostDado> lista)
        {
            try
            {
                return JsonUtil.GetResultado(ContextoUtil.AtualizarLista(lista, typeof(CategoriaPagamento), this.ObjectContext), 0);
            }
            catch (Exception exc)
            {
                return JsonUtil.GetErros(exc);
            }
        }


        /// <summary>
        /// Same flow for ParametrizacaoPreco, searched and sorted by its Descricao by default.
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado GetParametrizacaoPreco(BraroRel.QueryModels.QueryDado queryDado)
        {
            int totItens;
            var objList = this.ObjectContext.ParametrizacaoPreco.AsQueryable();

            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.valor))
                {
                    objList = objList.Where(it => it.Descricao.Contains(queryDado.valor)); ;
                }
            }

            totItens = objList.Count();
            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.orderby))
                {
                    var orderByTxt = queryDado.orderby + queryDado.orderbyAD;
                    objList = objList.OrderBy(OrdenacaoValida(objList, orderByTxt));
                }
                else
                {
                    objList = objList.OrderBy(it => it.Descricao);
                }
                objList = objList.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();

            }

            ResultadoListaDado resultadoLista = JsonUtil.GetResultado(objList, 0);
            resultadoLista.totItens = totItens;

            return resultadoLista;
        }
        /// <summary>
        /// Update path for ParametrizacaoPreco rows.
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado AtualizarListaParametrizacaoPreco(List<PostDado> lista)
        {
            try
            {
                return JsonUtil.GetResultado(ContextoUtil.AtualizarLista(lista, typeof(ParametrizacaoPreco), this.ObjectContext), 0);
            }
            catch (Exception exc)
            {
                return JsonUtil.GetErros(exc);
            }
        }


        /// <summary>
        /// Same flow for UnidadeMedida.
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado GetUnidadeMedida(BraroRel.QueryModels.QueryDado queryDado)
        {
            int totItens;
            var objList = this.ObjectContext.UnidadeMedida.AsQueryable();

            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.valor))
                {
                    objList = objList.Where(it => it.Descricao.Contains(queryDado.valor)); ;
                }
            }

            totItens = objList.Count();
            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.orderby))
                {
                    var orderByTxt = queryDado.orderby + queryDado.orderbyAD;
                    objList = objList.OrderBy(OrdenacaoValida(objList, orderByTxt));
                }
                else
                {
                    objList = objList.OrderBy(it => it.Descricao);
                }
                objList = objList.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();

            }

            ResultadoListaDado resultadoLista = JsonUtil.GetResultado(objList, 0);
            resultadoLista.totItens = totItens;

            return resultadoLista;
        }
        /// <summary>
        /// Update path for UnidadeMedida rows.
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado AtualizarListaUnidadeMedida(List<PostDado> lista)
        {
            try
            {
                return JsonUtil.GetResultado(ContextoUtil.AtualizarLista(lista, typeof(UnidadeMedida), this.ObjectContext), 0);
            }
            catch (Exception exc)
            {
                return JsonUtil.GetErros(exc);
            }
        }

        /// <summary>
        /// Apart from the shared list flow, this call can insert a row before reading.
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado GetSituacoesProdutos(BraroRel.QueryModels.QueryDado queryDado)
        {
            int totItens;
            var objList = this.ObjectContext.SituacoesProdutos.AsQueryable();

            // Checked on every call and before any filter, so the row with id 200 is guaranteed to
            // exist before the list is built.
            bool status200Existente = objList.Any(it => it.IdSituacoesProdutos == 200);
            if (!status200Existente)
            {
                // The key is set explicitly, and the row is added with fixed colours and
                // description only when no row has that id.
                this.ObjectContext.SituacoesProdutos.Add(new SituacoesProdutos
                {
                    CorFonte = "Orange",
                    CorFundo = "White",
                    Descricao = "Produto Grade",
                    IdSituacoesProdutos = 200
                });
                // Saved before counting, so a row added here is already in the table when the
                // count and the page are read.
                this.ObjectContext.SaveChanges();
            }

            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.valor))
                {
                    objList = objList.Where(it => it.Descricao.Contains(queryDado.valor)); ;
                }
            }

            // The count includes the seeded row whenever the search text does not exclude it.
            totItens = objList.Count();
            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.orderby))
                {
                    var orderByTxt = queryDado.orderby + queryDado.orderbyAD;
                    objList = objList.OrderBy(OrdenacaoValida(objList, orderByTxt));
                }
                else
                {
                    objList = objList.OrderBy(it => it.Descricao);
                }
                objList = objList.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();

            }

            ResultadoListaDado resultadoLista = JsonUtil.GetResultado(objList, 0);
            resultadoLista.totItens = totItens;

            return resultadoLista;
        }
        /// <summary>
        /// Update path for SituacoesProdutos rows, which can include the seeded row.
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado AtualizarListaSituacoesProdutos(List<PostDado> lista)
        {
            try
            {
                return JsonUtil.GetResultado(ContextoUtil.AtualizarLista(lista, typeof(SituacoesProdutos), this.ObjectContext), 0);
            }
            catch (Exception exc)
            {
                return JsonUtil.GetErros(exc);
            }
        }

        /// <summary>
        /// This method may rewrite descriptions before listing. No matching AtualizarLista method
        /// exists in this class.
        /// </summary>
        public BraroRel.ResultModels.ResultadoListaDado GetSituacaoTributariaECF(BraroRel.QueryModels.QueryDado queryDado)
        {
            int totItens;
            var objList = this.ObjectContext.SituacaoTributariaEcf.AsQueryable();

            // The prefixing runs only while some row has exactly the description Padrão. Once that
            // row reads, say, "10 - Padrão", the check no longer matches, so later calls skip the
            // update unless another such row appears.
            if (objList.Any(it => it.Descricao == "Padrão"))
            {
                // Every row that does not yet start with its code is loaded and changed. They get
                // the code prefix in a single SaveChanges.
                foreach (var item in objList.Where(it => !it.Descricao.StartsWith(it.CodigoSituacaoTributariaEcf + " - ")))
                {
                    // Example: code 10 with description D becomes "10 - D". A row already reading
                    // "10 - D" is excluded by the StartsWith filter above, so the prefix is never
                    // doubled.
                    item.Descricao = item.CodigoSituacaoTributariaEcf + " - " + item.Descricao;
                }

                // The loop's rows come from a tracking query on the shared context, so this write
                // saves the changed descriptions.
                this.ObjectContext.SaveChanges();
            }

            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.valor))
                {
                    // The filter runs on the descriptions as they stand after any prefixing, so a
                    // search for a code also matches rows by their prefix.
                    objList = objList.Where(it => it.Descricao.Contains(queryDado.valor)); ;
                }
            }

            // Counted after the description update, so totItens reflects the stored text.
            totItens = objList.Count();
            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.orderby))
                {
                    var orderByTxt = queryDado.orderby + queryDado.orderbyAD;
                    objList = objList.OrderBy(OrdenacaoValida(objList, orderByTxt));
                }
                else
                {
                    objList = objList.OrderBy(it => it.Descricao);
                }
                objList = objList.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();

            }

            ResultadoListaDado resultadoLista = JsonUtil.GetResultado(objList, 0);
            resultadoLista.totItens = totItens;

            return resultadoLista;
        }

        /// <summary>
        /// Checks sort text before Dynamic LINQ parses it and returns it unchanged. T comes from
        /// the query passed in, so names are checked against that query's element type.
        /// </summary>
        private static string OrdenacaoValida<T>(IQueryable<T> fonte, string ordem)
        {
            // Each comma-separated clause is checked on its own. An empty clause, such as the one
            // left after a trailing comma, yields no parts and is rejected.
            foreach (var item in ordem.Split(','))
            {
                // Example: " Descricao desc" splits into Descricao and desc, while "Descricao desc
                // x" gives three parts and throws.
                var partes = item.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (partes.Length == 0 || partes.Length > 2)
                    throw new ArgumentException("Ordenação inválida: " + ordem);

                Type tipo = typeof(T);
                // A dotted path is walked one property at a time: for "a.b", b is looked up on the
                // type of property a, and each step must exist.
                foreach (var nome in partes[0].Split('.'))
                {
                    // Matching ignores case, so descricao finds Descricao. Only public instance
                    // properties count. Two properties whose names differ only in case would make
                    // GetProperty throw AmbiguousMatchException.
                    var prop = tipo.GetProperty(nome, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (prop == null)
                        throw new ArgumentException("Ordenação inválida: " + ordem);
                    tipo = prop.PropertyType;
                }

                // The direction, when given, must be one of four words compared after
                // lower-casing, so DESC and Ascending both pass.
                if (partes.Length == 2)
                {
                    var direcao = partes[1].ToLowerInvariant();
                    if (direcao != "asc" && direcao != "desc" && direcao != "ascending" && direcao != "descending")
                        throw new ArgumentException("Ordenação inválida: " + ordem);
                }
            }
            // The input comes back with its original spacing and casing; only its form was
            // checked, and Dynamic LINQ does the actual parsing.
            return ordem;
        }
    }
}
