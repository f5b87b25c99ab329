/*
 * Lists and updates TipoEventosAnimais records through a data context opened from the caller's
 * token. Listing builds a query, optionally orders and pages it, and passes it to
 * JsonUtil.GetResultado; updating hands the posted list to ContextoUtil.AtualizarLista and returns
 * exceptions as result objects.
 */
using System;
using System.Linq.Dynamic.Core;
using System.Collections.Generic;
using System.Linq;

using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;
using DraleRio.Models;
using BraroRel.ResultModels;
using BraroRel.QueryModels;
using BravaRen.PostModels;
using JalneVik.Validations;
using JalneVik.Helpers;

namespace JalneVik
{
    public class TipoEventosAnimaisLib
    {
        /// <summary>
        /// Kept so AtualizarLista can pass the token on with the context.
        /// </summary>
        string token;
        DadosEntities ObjectContext;
        public TipoEventosAnimaisLib(string token)
        {
            this.token = token;
            ObjectContext = ContextoUtil.GetDadosContext(token);
        }

        public ResultadoListaDado GetTipoEventosAnimais(QueryDado queryDado)
        {

            IQueryable<TipoEventosAnimais> query = ObjectContext.TipoEventosAnimais.AsQueryable<TipoEventosAnimais>();
            // With no query object, the whole set comes back unpaged and tracked.
            if (queryDado != null)
            {
                // The sort text, for example "Nome" plus " desc", is applied only after it passes
                // validation; otherwise the query stays unordered.
                if (!string.IsNullOrEmpty(queryDado.orderby) && ProdutosLib.OrdenacaoValida(query.ElementType, queryDado.orderby + queryDado.orderbyAD))
                {
                    string order = queryDado.orderby + queryDado.orderbyAD;


                    query = query.OrderBy(order);
                }
                // Skip 20 and take 10 yield rows 21 to 30; paging still applies when the ordering
                // was rejected.
                query = query.Skip(queryDado.skip).Take(queryDado.take).AsNoTracking<TipoEventosAnimais>();
            }
            return JsonUtil.GetResultado(query);
        }

        public ResultadoListaDado AtualizarLista(List<PostDado> lista)
        {
            try
            {
                return JsonUtil.GetResultado(ContextoUtil.AtualizarLista(lista, typeof(TipoEventosAnimais), this.ObjectContext, this.token));
            }
            catch (ValidationException validationException)
            {
                return JsonUtil.GetErrosValidacao(validationException);
            }
            catch (Exception exception)
            {
                return JsonUtil.GetErros(exception);
            }

        }
    }
}
