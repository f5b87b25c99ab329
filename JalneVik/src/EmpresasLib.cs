/*
 * Reads company records through a context built from the caller's token, each loaded with its
 * linked person and that person's PessoaFisica and PessoaJuridica data, and returns them in the
 * shared list result format.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using JalneVik.Helpers;

using DraleRio.Models;
using BraroRel.QueryModels;
using BraroRel.ResultModels;

namespace JalneVik
{
	public class EmpresasLib
	{
		private string token;
		private DadosEntities ObjectContext;

		public EmpresasLib(string token)
		{
			ObjectContext = ContextoUtil.GetDadosContext(token);
		}

		/// <summary>
		/// Filters by company ID but keeps the same includes and name ordering as GetEmpresas, so
		/// callers get the same shape for one company.
		/// </summary>
		public ResultadoListaDado GetEmpresasById(int id)
		{
			return JsonUtil.GetResultado(ObjectContext.Empresas.Include(it => it.IdEmpresaNavigation)
					.Include(it => it.IdEmpresaNavigation.PessoaFisica)
					.Include(it => it.IdEmpresaNavigation.PessoaJuridica)
					.Where(it => it.IdEmpresa == id)
					.OrderBy(it => it.IdEmpresaNavigation.Nome)
					);
		}

		public ResultadoListaDado GetPessoaImagensByIdPadrao(int id)
		{
			return JsonUtil.GetResultado(ObjectContext.PessoaImagens
					.Where(it => it.IdPessoa == id && it.Padrao == true)
					);
		}

		public ResultadoListaDado GetEmpresas()
		{
			return JsonUtil.GetResultado(ObjectContext.Empresas.Include(it => it.IdEmpresaNavigation)
					.Include(it => it.IdEmpresaNavigation.PessoaFisica)
					.Include(it => it.IdEmpresaNavigation.PessoaJuridica)
					.OrderBy(it => it.IdEmpresaNavigation.Nome)
					);
		}
	}
}
