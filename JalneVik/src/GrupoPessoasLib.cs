/*
 * Assigns one person group to a set of people in a single save, and reports a missing group as a
 * validation error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using JalneVik.Helpers;
using DraleRio.Models;
using BraroRel.QueryModels;
using BraroRel.ResultModels;

namespace JalneVik
{
	public class GrupoPessoasLib
	{
		private string token;
		private DadosEntities ObjectContext;
		
		public GrupoPessoasLib(string token)
		{
			ObjectContext = ContextoUtil.GetDadosContext(token);
		}

		// aplica o grupo informado para as pessoas selecionadas
		public ResultadoListaDado GetAplicarGrupoPessoas(QueryDado queryDado)
		{
			int idGrupo = queryDado.valorInt;
			try
			{
				GruposPessoa grupo = ObjectContext.GruposPessoa.FirstOrDefault(it => it.IdGruposPessoa == idGrupo);
				// Checking the group first means no person is touched when the ID is unknown.
				if (grupo == null)
				{
					return JsonUtil.GetErrosValidacao(new Exception("Grupo não localizado ID: " + idGrupo));
				}

				List<int> listaIds = Util.ExtraiValoresInt(queryDado.valor);
				// A null or empty ID list skips the update and SaveChanges but still returns
				// success.
				if (listaIds != null && listaIds.Any())
				{
					foreach (Pessoa item in ObjectContext.Pessoa.Where(it => listaIds.Contains(it.IdPessoa)))
					{
						// IDs with no matching person are ignored silently.
						item.IdGruposPessoa = grupo.IdGruposPessoa;
					}
					ObjectContext.SaveChanges();
				}

				return JsonUtil.GetResultado();
			}
			catch (ValidationException vex)
			{
				return JsonUtil.GetErrosValidacao(vex);
			}
			catch (Exception ex)
			{
				return JsonUtil.GetErros(ex);
			}
		}

	}
}
