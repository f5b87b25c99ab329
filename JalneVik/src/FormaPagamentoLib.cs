/*
 * Looks up FormaPagamento rows with their three related navigations loaded, either all of them or
 * only the active ones that match a search text or an ID.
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
	public class FormaPagamentoLib
	{
		private string token;
		private DadosEntities ObjectContext;

		public FormaPagamentoLib(string token)
		{
			ObjectContext = ContextoUtil.GetDadosContext(token);
		}

		public ResultadoListaDado GetFormaPagamentoByFilter(string valor)
		{
			int valorInt = -1;
			// TryParse sets valorInt to 0 when valor is not a number, so for plain text the ID
			// test matches only an ID of 0. Numeric text matches either description or the exact
			// ID.
			int.TryParse(valor, out valorInt);

			return JsonUtil.GetResultado(ObjectContext.FormaPagamento.Include(it => it.IdConfigTefNavigation)
					.Include(it => it.IdGrupoFormaPagamentoNavigation)
					.Include(it => it.IdTipoContaClienteNavigation)
					.Where(it => (it.Descricao.Contains(valor) || it.DescricaoPagEcf.Contains(valor) || it.IdFormaPagamento == valorInt) && it.Ativo)
					.OrderBy(it => it.Descricao)
					);
		}

		/// <summary>
		/// Returns inactive methods too, ordered by ID rather than description.
		/// </summary>
		public ResultadoListaDado GetFormaPagamento()
		{
			return JsonUtil.GetResultado(ObjectContext.FormaPagamento.Include(it => it.IdConfigTefNavigation)
					.Include(it => it.IdGrupoFormaPagamentoNavigation)
					.Include(it => it.IdTipoContaClienteNavigation)
					.OrderBy(it => it.IdFormaPagamento)
					);
		}
	}
}
