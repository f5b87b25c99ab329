/*
 * Lists a person's active addresses and saves batches of address changes, both through a context
 * built from the caller's token, which is also kept for the save path. Failures come back as
 * validation or general error results instead of exceptions.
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
using BravaRen.PostModels;
using BrameTia.PessoaModels;
using BrameTia.ProdModels;

namespace JalneVik
{
	public class EnderecosLib
	{
		private string token;
		private DadosEntities ObjectContext;
		private PessoaContext PessoaContext;
		private ProdContext ProdContext;

		public EnderecosLib(string token)
		{
			this.token = token;
			ObjectContext = ContextoUtil.GetDadosContext(token);
		}

		public ResultadoListaDado GetEnderecosByIdPessoa(QueryDado queryDado)
		{
			// A non-numeric valor leaves id at 0, and the query then looks for person 0.
			int id = 0;
			int.TryParse(queryDado.valor, out id);
			try
			{
				// An address with a null Ativo counts as inactive and is left out.
				return JsonUtil.GetResultado(ObjectContext.Enderecos.Where(it => it.IdPessoa == id && it.Ativo.HasValue && it.Ativo.Value).OrderBy(it => it.Descricao));
			}
			catch(ValidationException ex)
			{
				return JsonUtil.GetErrosValidacao(ex);
			}
			catch (Exception ex)
			{
				return JsonUtil.GetErros(ex);
			}
		}

        public ResultadoListaDado AtualizarLista(List<PostDado> lista)
        {
	        try
	        {
				return JsonUtil.GetResultado(ContextoUtil.AtualizarLista(lista, typeof(Enderecos), ObjectContext, token));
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
