/*
 * Runs paged searches over the NCM and CEST tables, and syncs them by writing onto each NCM the
 * CEST code whose NCM value matches its code exactly or by the longest prefix. The constructor
 * opens one context from the token, and the search, update and sync methods all use it. Both
 * searches filter, count, then sort and page, so the total they report covers every match.
 * Requested sorts must pass a reflection check before Dynamic LINQ sees them.
 */
using System;
using System.Collections.Generic;
using BravaRen.PostModels;
using JalneVik.Helpers;
using DraleRio.Models;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Reflection;
using Newtonsoft.Json;
using Microsoft.EntityFrameworkCore;

namespace JalneVik
{
    public class NCMLib
    {
        /// <summary>
        /// Kept so GetSincNCMCEST can open further contexts for the same token.
        /// </summary>
        string token;

        DadosEntities ObjectContext;

        public NCMLib(string token)
        {
            this.token = token;
            ObjectContext = ContextoUtil.GetDadosContext(token);
        }
        public ResultadoListaDado GetNCMByValor(QueryDado queryDado)
        {
            var lista = ObjectContext.Ncm.AsQueryable();
            if (!String.IsNullOrEmpty(queryDado.valor))
            {
                // Matches the text anywhere in either field, so "8471" finds codes containing it
                // as well as descriptions that mention it.
                lista = lista.Where(it => it.CodigoNcm.Contains(queryDado.valor) || it.Descricao.Contains(queryDado.valor));
            }

            // Counted after filtering but before paging, so totItens reports all matches, not only
            // the rows on this page.
            int cont = lista.Count();

            if (!string.IsNullOrEmpty(queryDado.orderby) && OrdemValida<Ncm>(queryDado.orderby, queryDado.orderbyAD))
            {
                // The two strings are joined with no separator, so the direction has to bring its
                // own leading space: orderby "Descricao" with orderbyAD " desc" yields "Descricao
                // desc", while an empty direction sorts ascending.
                string sortField = queryDado.orderby + queryDado.orderbyAD;
                lista = lista.OrderBy(sortField);
            }
            else
            {
                lista = lista.OrderBy(it => it.CodigoNcm);
            }

            // skip is a page index, not a row count: skip 2 with take 10 skips 20 rows and returns
            // rows 21 to 30.
            lista = lista.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();
            ResultadoListaDado resultado = (JsonUtil.GetResultado(lista));
            resultado.totItens = cont;
            return resultado;

        }
        public ResultadoListaDado AtualizarLista(List<PostDado> lista)
        {
            try
            {
                // Failures in the shared update, here for NCM and in the next method for CEST,
                // come back as an error result instead of an exception.
                return JsonUtil.GetResultado(ContextoUtil.AtualizarLista(lista, typeof(Ncm), ObjectContext));
            }
            catch (Exception e)
            {
                return JsonUtil.GetErros(e);
            }
        }

        public ResultadoListaDado AtualizarListaCEST(List<PostDado> lista)
        {
            try
            {
                return JsonUtil.GetResultado(ContextoUtil.AtualizarLista(lista, typeof(Cest), ObjectContext));
            }
            catch (Exception e)
            {
                return JsonUtil.GetErros(e);
            }

        }

        /// <summary>
        /// The optional parameter shadows the field; passing null falls back to the instance's own
        /// context for the reads and the final save.
        /// </summary>
        public ResultadoListaDado GetSincNCMCEST(DadosEntities ObjectContext = null)
        {
            ObjectContext = ObjectContext ?? this.ObjectContext;
            try
            {

                // Returns an error result up front when CEST is empty, since no NCM could then be
                // matched.
                if (!ObjectContext.Cest.Any())
                {
                    throw new Exception("Tabela CEST sem itens. Não é possível gerar SCRIPT CEST");
                }

                foreach (var item in ObjectContext.Ncm.ToList())
                {
                    var codNCM = item.CodigoNcm;
                    var Cest = ObjectContext.Cest.FirstOrDefault(it => it.Ncm == codNCM);
                    // The exact code is tried first; only codes of at least eight characters fall
                    // back to prefixes from seven characters down to two, stopping at the first
                    // hit. For 84713012 the lookups try 8471301, 847130, 84713, 8471, 847 and 84
                    // in turn.
                    if (Cest == null && item.CodigoNcm.Length >= 8)
                    {
                        codNCM = item.CodigoNcm.Substring(0, 7);
                        Cest = ObjectContext.Cest.FirstOrDefault(it => it.Ncm == codNCM);

                        if (Cest == null)
                        {
                            codNCM = item.CodigoNcm.Substring(0, 6);
                            Cest = ObjectContext.Cest.FirstOrDefault(it => it.Ncm == codNCM);

                            if (Cest == null)
                            {
                                codNCM = item.CodigoNcm.Substring(0, 5);
                                Cest = ObjectContext.Cest.FirstOrDefault(it => it.Ncm == codNCM);

                                if (Cest == null)
                                {
                                    codNCM = item.CodigoNcm.Substring(0, 4);
                                    Cest = ObjectContext.Cest.FirstOrDefault(it => it.Ncm == codNCM);

                                    if (Cest == null)
                                    {
                                        codNCM = item.CodigoNcm.Substring(0, 3);
                                        Cest = ObjectContext.Cest.FirstOrDefault(it => it.Ncm == codNCM);

                                        if (Cest == null)
                                        {
                                            codNCM = item.CodigoNcm.Substring(0, 2);
                                            Cest = ObjectContext.Cest.FirstOrDefault(it => it.Ncm == codNCM);

                                        }
                                    }
                                }
                            }
                        }
                    }



                    if (Cest != null)
                    {
                        // The update goes through a second context, loaded by code, and is saved
                        // per item while the outer loop goes over the rows read from the first
                        // context.
                        DadosEntities ObjectContext2 = ContextoUtil.GetDadosContext(token);
                        // Re-reads the same NCM by code in the fresh context; if it is not found,
                        // nothing is changed before the save.
                        var objNCM = ObjectContext2.Ncm.FirstOrDefault(it=>it.CodigoNcm == item.CodigoNcm);

                        if (objNCM != null)
                        {
                            objNCM.Cest = Cest.Cest1;
                        }

                        ObjectContext2.SaveChanges();
                    }
                }
                // Reached only after the loop ends; an exception from any lookup or save lands in
                // the catch, and items already saved through their own contexts stay saved.
                ObjectContext.SaveChanges();
                return new ResultadoListaDado();
            }
            catch (Exception e)
            {
                return JsonUtil.GetErros(e);
            }
        }

        public ResultadoListaDado GetCEST(QueryDado queryDado)
        {
            var lista = ObjectContext.Cest.AsQueryable();
            if (!String.IsNullOrEmpty(queryDado.valor))
            {
                lista = lista.Where(it => it.Descricao.Contains(queryDado.valor));
            }

            int cont = lista.Count();

            if (!string.IsNullOrEmpty(queryDado.orderby) && OrdemValida<Cest>(queryDado.orderby, queryDado.orderbyAD))
            {
                string sortField = queryDado.orderby + queryDado.orderbyAD;
                lista = lista.OrderBy(sortField);
            }
            else
            {
                // This search covers the description only and orders by it by default, whereas the
                // NCM search also matches and orders by code.
                lista = lista.OrderBy(it => it.Descricao);
            }

            lista = lista.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();
            ResultadoListaDado resultado = (JsonUtil.GetResultado(lista));
            resultado.totItens = cont;
            return resultado;

        }

        /// <summary>
        /// Accepts a sort only when the trimmed field names a public instance property of T, in any
        /// case, and the direction is null, empty or asc, desc, ascending or descending in any
        /// case. "codigoncm" with " DESC" passes; "Foo" or "up" fails.
        /// </summary>
        private static bool OrdemValida<T>(string campo, string direcao)
        {
            var propriedade = typeof(T).GetProperty(campo.Trim(), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (propriedade == null)
            {
                return false;
            }
            var dir = (direcao ?? string.Empty).Trim();
            return dir.Length == 0
                || dir.Equals("asc", StringComparison.OrdinalIgnoreCase)
                || dir.Equals("desc", StringComparison.OrdinalIgnoreCase)
                || dir.Equals("ascending", StringComparison.OrdinalIgnoreCase)
                || dir.Equals("descending", StringComparison.OrdinalIgnoreCase);
        }
    }
}
