/*
 * Lists Racas rows with optional validated ordering and paging, and saves posted batches of them
 * through ContextoUtil, turning exceptions into error results.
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
using Microsoft.EntityFrameworkCore;

namespace JalneVik
{
    public class RacasLib
    {
        private string token;
        private DadosEntities ObjectContext;

        public RacasLib(string token)
        {
            this.token = token;
            ObjectContext = ContextoUtil.GetDadosContext(token);
        }

        public ResultadoListaDado GetRacas(QueryDado queryDado)
        {
            IQueryable<Racas> temp = ObjectContext.Racas.AsQueryable();
            // Without queryDado the whole table comes back unordered.
            if (queryDado != null)
            {
                if (!string.IsNullOrEmpty(queryDado.orderby) && ProdutosLib.OrdenacaoValida(temp.ElementType, queryDado.orderby + queryDado.orderbyAD))
                {
                    string angular = queryDado.orderby + queryDado.orderbyAD;
                    temp = temp.OrderBy(angular);
                }
                // Here skip is used as a row offset, not a page index: skip 20 with take 10
                // returns rows 21 to 30. No total count is set on the result.
                temp = temp.Skip(queryDado.skip).Take(queryDado.take).AsNoTracking();
            }
            return JsonUtil.GetResultado(temp);
        }

        public ResultadoListaDado AtualizarLista(List<PostDado> lista)
        {
            try
            {                
                // Unlike ProdutosSeriaisLib, no insert or update hooks are passed to the batch
                // save.
                return JsonUtil.GetResultado(ContextoUtil.AtualizarLista(lista, typeof(Racas), ObjectContext,token));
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

    }
}
