/*
 * Serves product serial records. Two list methods filter, count, order and page them into a
 * ResultadoListaDado. AtualizarLista saves a batch of posted rows through ContextoUtil, handing it
 * this class's static Insert and Update as hooks. Both hooks fill a missing Eansistema and stamp
 * the owning product's DataUltUpdate through a second context.
 */
using DraleRio.Models;
using JalneVik.Helpers;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using BravaRen.PostModels;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Reflection;
using Microsoft.EntityFrameworkCore;

namespace JalneVik
{
    public class ProdutosSeriaisLib
    {
        private string token;
        /// <summary>
        /// Built from the token in the constructor and shared by both list methods and
        /// AtualizarLista on this instance.
        /// </summary>
        private DadosEntities ObjectContext;

        public ProdutosSeriaisLib(string token)
        {
            this.token = token;
            ObjectContext = ContextoUtil.GetDadosContext(token);
        }

        /// <summary>
        /// Filters combine with AND. The text must match any of Serial, Eansistema or Obs,
        /// idProdutos 0 means any product, and disponivel false adds no availability filter.
        /// </summary>
        public ResultadoListaDado GetProdutosSeriaisByBusca(string texto, bool disponivel, int idProdutos, QueryDado queryDado)
        {
            int id = idProdutos;
            var temp = ObjectContext.ProdutosSeriais.Include(it=>it.IdProdutosNavigation).Include(it=>it.IdProdutosNavigation.IdProdutosBaseNavigation)
                .Include(it=>it.IdProdutosNavigation.ProdutosEstoque).AsQueryable();
            if (!(string.IsNullOrEmpty(texto)))
            {
                temp = temp.Where(it => it.Serial.Contains(texto)||it.Eansistema.Contains(texto)||it.Obs.Contains(texto));
            }

            if (id != 0)
            {
                temp = temp.Where(it => it.IdProdutos == id);
            }
            if (disponivel)
            {
                temp = temp.Where(it => it.Disponivel == true);
            }
            // Counted before ordering and paging, so totItens is the full number of matches.
            var totItens = temp.Count();
            if (queryDado != null)
            {
                // The sort string is checked by ProdutosLib.OrdenacaoValida before it reaches
                // Dynamic LINQ's string OrderBy. A rejected one leaves the rows unordered.
                if (!string.IsNullOrEmpty(queryDado.orderby) && ProdutosLib.OrdenacaoValida(temp.ElementType, queryDado.orderby + queryDado.orderbyAD))
                {
                    string angular = queryDado.orderby + queryDado.orderbyAD;
                    temp = temp.OrderBy(angular);
                }
                // skip is a page index here: skip 2 with take 20 skips 40 rows and returns rows 41
                // to 60.
                temp = temp.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();
            }
            var result = JsonUtil.GetResultado(temp);
            result.totItens = totItens;
            return result;
        }

        public ResultadoListaDado GetProdutosSeriaisByIdProduto(QueryDado queryDado)
        {
            int id = 0;
            // If valor does not parse, id stays 0 and only serials with IdProdutos 0 are matched.
            int.TryParse(queryDado.valor, out id);
            var temp = ObjectContext.ProdutosSeriais.Include(it => it.IdProdutosNavigation).Include(it=>it.IdProdutosNavigation.IdProdutosBaseNavigation)
                .Include(it => it.IdProdutosNavigation.ProdutosEstoque).Where(it => it.IdProdutos == id);
            var totItens = temp.Count();

            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.orderby) && ProdutosLib.OrdenacaoValida(temp.ElementType, queryDado.orderby + queryDado.orderbyAD))
                {
                    string angular = queryDado.orderby + queryDado.orderbyAD;
                    temp = temp.OrderBy(angular);
                }
                temp = temp.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();
            }


            var result = JsonUtil.GetResultado(temp);
            result.totItens = totItens;
            return result;
        }


        public ResultadoListaDado AtualizarLista(List<PostDado> lista)
        {
            // A ValidationException becomes a validation-error result and any other exception a
            // generic error result, so nothing is thrown to the caller.
            try
            {
                // Hooks are found by class name so the generic batch save can call this class's
                // static Insert and Update.
                MethodInfo minsert = CoreUtil.GetMetodoInsert("ProdutosSeriaisLib");
                MethodInfo mupdate = CoreUtil.GetMetodoUpdate("ProdutosSeriaisLib");
                return JsonUtil.GetResultado(ContextoUtil.AtualizarLista(lista, typeof(ProdutosSeriais), ObjectContext, token, null, minsert, mupdate));
            }
            catch (ValidationException exc)
            {
                return JsonUtil.GetErrosValidacao(exc);
            }
            catch (Exception exc)
            {
                return JsonUtil.GetErros(exc);
            }
        }

        public static void Update(ProdutosSeriais entidade, string token)
        {
            try
            {
                DadosEntities ObjectContext = ContextoUtil.GetDadosContext(token);
                
                // A blank or "0" Eansistema is replaced by ProdutosUtil.GeraSerialUnico, which
                // receives the first context.
                if(string.IsNullOrEmpty(entidade.Eansistema)||entidade.Eansistema=="0"){
                    ProdutosUtil pu = new ProdutosUtil(token);
                    entidade.Eansistema = pu.GeraSerialUnico(ObjectContext);
                }
                entidade.DataUltUpdate = DateTime.Now;
                // The product is stamped and saved through a separate context. A missing product
                // is skipped without error.
                DadosEntities SiContext= ContextoUtil.GetDadosContext(token);
                var p = SiContext.Produtos.FirstOrDefault(it => it.IdProdutos == entidade.IdProdutos);
                if (p != null)
                {
                    p.DataUltUpdate = DateTime.Now;
                    SiContext.SaveChanges();
                }
            }
            catch (ValidationException)
            {
                // Errors go back to AtualizarLista, which returns them as its result.
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void Insert(ProdutosSeriais entidade, string token)
        {
            try
            {
                DadosEntities ObjectContext = ContextoUtil.GetDadosContext(token);
                entidade.DataCadastro = DateTime.Now;
                entidade.DataUltUpdate = DateTime.Now;

                if (string.IsNullOrEmpty(entidade.Eansistema) || entidade.Eansistema == "0")
                {
                    ProdutosUtil pu = new ProdutosUtil(token);
                    entidade.Eansistema = pu.GeraSerialUnico(ObjectContext);
                }
                DadosEntities SiContext = ContextoUtil.GetDadosContext(token);
                var p = SiContext.Produtos.FirstOrDefault(it => it.IdProdutos == entidade.IdProdutos);
                if (p != null)
                {
                    p.DataUltUpdate = DateTime.Now;
                    // Adding a serial turns UsaIdu on for the product.
                    if (p.UsaIdu == false)
                    {
                        p.UsaIdu = true;
                    }
                    SiContext.SaveChanges();
                }
                // This runs after the product save, so a rejected serial still leaves the
                // product's DataUltUpdate and UsaIdu saved. Duplicates are counted per product, so
                // the same Serial under another IdProdutos passes.
                var existeSerial = ObjectContext.ProdutosSeriais.Any(it => it.IdProdutos == entidade.IdProdutos && it.Serial == entidade.Serial);
                if (existeSerial)
                {
                    throw new ValidationException("PRODUTO JÁ TEM ESTE SERIAL CADASTRADO");
                }
            }
            catch (ValidationException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
