/*
 * Pages through ImpNaoFiscais rows with an optional client-chosen sort and saves batched changes
 * to them, each result in the shared list format.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Dynamic.Core;
using Microsoft.EntityFrameworkCore;
using JalneVik.Helpers;
using DraleRio.Models;
using BravaRen.PostModels;
using BraroRel.QueryModels;
using BraroRel.ResultModels;

namespace JalneVik
{
	public class ImpNaoFiscaisLib
	{
		private string token;
		private DadosEntities ObjectContext;

		public ImpNaoFiscaisLib(string token)
		{
			ObjectContext = ContextoUtil.GetDadosContext(token);
		}

		public ResultadoListaDado GetImpNaoFiscais(QueryDado queryDado)
		{
			var query = ObjectContext.ImpNaoFiscais.AsQueryable();
			// Counted before sorting and paging, so totItens reports every row, not the page size.
			int total = query.Count();
			if (queryDado != null)
			{
				// ProdutosLib.OrdenacaoValida checks the sort string before it reaches the dynamic
				// OrderBy. An invalid string keeps database order.
				if (!String.IsNullOrEmpty(queryDado.orderby) && ProdutosLib.OrdenacaoValida(query.ElementType, queryDado.orderby + queryDado.orderbyAD))
				{
					string orderBy = queryDado.orderby + queryDado.orderbyAD;
					query = query.OrderBy(orderBy);
				}

				// skip is a page index: skip 2 with take 20 returns rows 41 to 60.
				query = query.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();
			}

			ResultadoListaDado result = JsonUtil.GetResultado(query);
			result.totItens = total;
			return result;
		}

        public ResultadoListaDado AtualizarLista(List<PostDado> lista)
        {
	        try
	        {
				return JsonUtil.GetResultado(ContextoUtil.AtualizarLista(lista, typeof(ImpNaoFiscais), ObjectContext));
	        }
	        catch (Exception ex)
	        {
		        return JsonUtil.GetErros(ex);
	        }
        }
	}
}
