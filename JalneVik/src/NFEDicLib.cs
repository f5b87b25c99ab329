/*
 * Runs two paged lookups over ICMS reference tables. Each first repairs its table through the
 * caller's context, then queries it. The origin lookup inserts a fixed row with id 8 when it is
 * missing. The tax-situation lookup prefixes every description with its code once. With a null
 * query, both skip filtering, sorting and paging and return the whole table.
 */
using System;
using DraleRio.Models;
using JalneVik.Helpers;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using Newtonsoft.Json;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Reflection;
using Microsoft.EntityFrameworkCore;

namespace JalneVik
{
    public class NFEDicLib
    {
        public static ResultadoListaDado GetOrigemICMS(QueryDado queryDado, DadosEntities ObjectContext)
        {

            var items = ObjectContext.OrigemIcms.AsQueryable();

            // Runs on every call; once the row exists, the insert is skipped.
            if (!items.Any(it => it.IdOrigemIcms == 8))
            {
                ObjectContext.OrigemIcms.Add(new OrigemIcms() { IdOrigemIcms = 8, Descricao = "Nacional, mercadoria ou bem com Conteúdo de Importação superior a 70%" });
                ObjectContext.SaveChanges();
            }

            if (queryDado != null && !string.IsNullOrEmpty(queryDado.valor))
            {
                items = items.Where(it => it.Descricao.Contains(queryDado.valor));
            }

            // Counted before paging, so totItens covers all matches.
            int cont = items.Count();

            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.orderby) && OrdemValida<OrigemIcms>(queryDado.orderby, queryDado.orderbyAD))
                {
                    string sortField = queryDado.orderby + queryDado.orderbyAD;
                    items = items.OrderBy(sortField);
                }
                else
                {
                    items = items.OrderBy(it => it.Descricao);
                }
                // Page index times page size: skip 1 with take 25 returns rows 26 to 50.
                items = items.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();
            }
            
            ResultadoListaDado resultado = JsonUtil.GetResultado(items);
            resultado.totItens = cont;
            return resultado;

        }

        public static ResultadoListaDado GetSituacaoTributariaICMS(QueryDado queryDado, DadosEntities ObjectContext)
        {
            var items = ObjectContext.SituacaoTributariaIcms.AsQueryable();

            // The exact old text acts as a marker: after the rewrite no row holds it, so the
            // prefixing happens only once. A row with code 5 and description "X" is stored as "5 -
            // X".
            if (items.Any(it => it.Descricao == "Tributada Integralmente"))
            {
                // Iterates the unfiltered, tracked query, so each changed description is written
                // by the SaveChanges that follows.
                foreach (var it in items)
                {
                    it.Descricao = it.CodigoSituacaoTributariaIcms.ToString() + " - " + it.Descricao;
                }
                ObjectContext.SaveChanges();
            }

            if (queryDado != null && !string.IsNullOrEmpty(queryDado.valor))
            {
                items = items.Where(it => it.Descricao.Contains(queryDado.valor));
            }

            int cont = items.Count();

            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.orderby) && OrdemValida<SituacaoTributariaIcms>(queryDado.orderby, queryDado.orderbyAD))
                {
                    string sortField = queryDado.orderby + queryDado.orderbyAD;
                    items = items.OrderBy(sortField);
                }
                else
                {
                    items = items.OrderBy(it=>it.Descricao);
                }

                items = items.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();
            }
            

            ResultadoListaDado resultado = JsonUtil.GetResultado(items);
            resultado.totItens = cont;
            return resultado;

        }

        /// <summary>
        /// The same rule as in NCMLib: the property name is matched case-insensitively, and the
        /// direction is empty or asc, desc, ascending or descending.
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
