/*
 * Serves lists of Municipios rows filtered by one CodigoUf, by several, by exact code or name, or
 * unfiltered. Each method takes the same steps: count the filtered rows, optionally swap in a
 * client sort checked by ProdutosLib.OrdenacaoValida, then cut one page where skip counts pages of
 * take rows. Because the count runs before paging, totItens is the filtered total a client pages
 * against.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Dynamic.Core;
using Microsoft.EntityFrameworkCore;
using JalneVik.Helpers;
using DraleRio.Models;
using BraroRel.QueryModels;
using BraroRel.ResultModels;

namespace JalneVik
{
	public class MunicipiosLib
	{
		private string token;
		private DadosEntities ObjectContext;

		public MunicipiosLib(string token)
		{
			ObjectContext = ContextoUtil.GetDadosContext(token);
		}

		public ResultadoListaDado GetMunicipiosByUF(QueryDado queryDado)
		{
			// Name order holds only when no valid orderby is given. A valid one replaces it
			// through the dynamic OrderBy.
			var query = ObjectContext.Municipios.Where(it => it.CodigoUf == queryDado.valor).OrderBy(IT => IT.Nome).AsQueryable();
			int total = query.Count();
			if (queryDado != null)
			{
				if (!String.IsNullOrEmpty(queryDado.orderby) && ProdutosLib.OrdenacaoValida(query.ElementType, queryDado.orderby + queryDado.orderbyAD))
				{
					string orderBy = queryDado.orderby + queryDado.orderbyAD;
					query = query.OrderBy(orderBy);
				}

				// With take 0 the page is empty, even though totItens still reports the full
				// count.
				query = query.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();
			}

			ResultadoListaDado result = JsonUtil.GetResultado(query);
			result.totItens = total;
			return result;
		}

		public ResultadoListaDado GetMunicipiosByVariasUF(QueryDado queryDado)
		{
			// Empty entries are dropped, so "SP;;RJ;" yields SP and RJ, and a trailing separator
			// adds nothing.
			string [] arrayValor = queryDado.valor.Split(';');

			List<string> listaUFs = new List<string>();
			foreach (string item in arrayValor)
			{
				if (!String.IsNullOrEmpty(item))
				{
					listaUFs.Add(item);
				}
			}

			// This query has no default ordering, so unless a valid orderby is supplied the rows in
			// each page follow whatever order the database returns.
			var query = ObjectContext.Municipios.Where(it => listaUFs.Contains(it.CodigoUf)).AsQueryable();
			// The count covers all listed codes together, not each one separately.
			int total = query.Count();
			if (queryDado != null)
			{
				if (!String.IsNullOrEmpty(queryDado.orderby) && ProdutosLib.OrdenacaoValida(query.ElementType, queryDado.orderby + queryDado.orderbyAD))
				{
					string orderBy = queryDado.orderby + queryDado.orderbyAD;
					query = query.OrderBy(orderBy);
				}

				query = query.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();
			}

			ResultadoListaDado result = JsonUtil.GetResultado(query);
			result.totItens = total;
			return result;
		}
		
		public ResultadoListaDado GetMunicipiosByCodigoMunicipio(QueryDado queryDado)
		{
			// Matches valor exactly against either the municipality code or the name, so a single
			// text field serves both lookups.
			var query = ObjectContext.Municipios.Where(it => it.CodigoMunicipio == queryDado.valor || it.Nome == queryDado.valor).AsQueryable();
			int total = query.Count();
			if (queryDado != null)
			{
				if (!String.IsNullOrEmpty(queryDado.orderby) && ProdutosLib.OrdenacaoValida(query.ElementType, queryDado.orderby + queryDado.orderbyAD))
				{
					string orderBy = queryDado.orderby + queryDado.orderbyAD;
					query = query.OrderBy(orderBy);
				}

				query = query.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();
			}

			ResultadoListaDado result = JsonUtil.GetResultado(query);
			result.totItens = total;
			return result;
		}

		public ResultadoListaDado GetMunicipios(QueryDado queryDado)
		{
			// Unfiltered list. Unlike the filtered methods, it only reads queryDado after the null
			// check, so a null argument returns every municipality ordered by name.
			var query = ObjectContext.Municipios.OrderBy(it => it.Nome).AsQueryable();
			int total = query.Count();
			if (queryDado != null)
			{
				if (!String.IsNullOrEmpty(queryDado.orderby) && ProdutosLib.OrdenacaoValida(query.ElementType, queryDado.orderby + queryDado.orderbyAD))
				{
					string orderBy = queryDado.orderby + queryDado.orderbyAD;
					query = query.OrderBy(orderBy);
				}

				query = query.Skip(queryDado.skip * queryDado.take).Take(queryDado.take).AsNoTracking();
			}

			ResultadoListaDado result = JsonUtil.GetResultado(query);
			result.totItens = total;
			return result;
		}
	}
}
