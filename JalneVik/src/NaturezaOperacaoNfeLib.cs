/*
 * Returns every NaturezaOperacaoNfe with its two related navigations, ordered by description.
 * Before that, it writes "55" into any blank Modelo and saves the change.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using JalneVik.Helpers;
using DraleRio.Models;
using BraroRel.QueryModels;
using BraroRel.ResultModels;

namespace JalneVik
{
	public class NaturezaOperacaoNfeLib
	{
		private string token;
		private DadosEntities ObjectContext;

		public NaturezaOperacaoNfeLib(string token)
		{
			ObjectContext = ContextoUtil.GetDadosContext(token);
		}


		public ResultadoListaDado GetNaturezaOperacaoNfe()
		{
			var query = ObjectContext.NaturezaOperacaoNfe.Include(it => it.CodigoCfopNavigation)
						.Include(it => it.IdTipoContaClienteNavigation)
						.OrderBy(it => it.Descricao);

			// The Any check keeps the load-and-save pass off the common path. The returned query
			// runs again afterwards, so it reflects the saved values.
			if (ObjectContext.NaturezaOperacaoNfe.Any(it => it.Modelo == null || it.Modelo == ""))
			{
				foreach (NaturezaOperacaoNfe item in query)
				{
					if (String.IsNullOrEmpty(item.Modelo))
					{
						item.Modelo = "55";
					}
				}
				ObjectContext.SaveChanges();
			}

			return JsonUtil.GetResultado(query);
		}
	}
}
