/*
 * Reads and updates product image rows through a data context obtained from the token in the
 * constructor. Both readers filter by a base product id parsed from the query value, using zero
 * when parsing fails or the query is null. They apply an ordering only when the helper accepts it.
 * The writer passes posted items to the shared update helper and turns any exception into an error
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using JalneVik.Helpers;
using DraleRio.Models;
using BraroRel.ResultModels;
using BraroRel.QueryModels;
using Microsoft.EntityFrameworkCore;
using BravaRen.PostModels;

namespace JalneVik
{
    public class ProdutosImagensLib
    {
        string token;
        private DadosEntities ObjectContext;
        public ProdutosImagensLib(string token)
        {
            ObjectContext = ContextoUtil.GetDadosContext(token);
        }

        public ResultadoListaDado GetProdutosImagensById(QueryDado queryDado)
        {
            int id = 0;
            int.TryParse(queryDado?.valor, out id);
            var q = ObjectContext.ProdutosImagens.Where(it => it.IdProdutosBase == id);
            if (queryDado != null)
            {
                // The field name and direction suffix are joined and checked against the entity
                // type before Dynamic LINQ parses them; a rejected string leaves the query
                // unordered.
                if (!string.IsNullOrEmpty(queryDado.orderby) && ProdutosLib.OrdenacaoValida(q.ElementType, queryDado.orderby + queryDado.orderbyAD))
                {
                    string o = queryDado.orderby + queryDado.orderbyAD;
                    q = q.OrderBy(o);
                }
                // skip counts pages, not rows: skip 2 with take 10 skips 20 rows.
                q = q.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();
            }
            return JsonUtil.GetResultado(q, 0);
        }
        public ResultadoListaDado GetProdutosImagensByIdPadrao(QueryDado queryDado)
        {
            int id = 0;
            int.TryParse(queryDado?.valor, out id);
            // Keeps only rows flagged Padrao, and applies no paging.
            var q = ObjectContext.ProdutosImagens.Where(it => it.IdProdutosBase == id && it.Padrao == true);
            if (queryDado != null)
                if (!string.IsNullOrEmpty(queryDado.orderby) && ProdutosLib.OrdenacaoValida(q.ElementType, queryDado.orderby + queryDado.orderbyAD))
                {
                    string o = queryDado.orderby + queryDado.orderbyAD;
                    q = q.OrderBy(o);
                }
            return JsonUtil.GetResultado(q, 0);
        }
        public ResultadoListaDado AtualizarLista(List<PostDado> lista)
        {
            try
            {
                {
                    return JsonUtil.GetResultado(ContextoUtil.AtualizarLista(lista, typeof(ProdutosImagens), ObjectContext), 0);
                }
            }
            catch (Exception ex)
            {
                return JsonUtil.GetErros(ex);
            }
        }
    }
}
