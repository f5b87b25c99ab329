/*
 * Adds HotClientes rows through a context obtained from ContextoUtil, stamping each with the
 * current local time before saving.
 */
using System;
using BrameTia.GerModels;
using JalneVik.Helpers;

namespace JalneVik.Mobile.HotCli
{
	public class HotCliLibMob
	{
		private string token;

		public HotCliLibMob(string token)
		{
			this.token = token;
		}

		/// <summary>
		/// Returns true whenever SaveChanges completes; a failure surfaces as an exception rather
		/// than false.
		/// </summary>
		public bool CadHotCli(HotClientes cli)
		{
			GerContext context = ContextoUtil.GetGerContext();

			cli.DataCad = DateTime.Now;
			context.HotClientes.Add(cli);
			context.SaveChanges();

			return true;
		}

		public bool PreCadAnunciante(string email)
		{
			GerContext context = ContextoUtil.GetGerContext();

			var cadastro = new HotClientes();
			cadastro.Email = email;
			cadastro.DataCad = DateTime.Now;
			context.HotClientes.Add(cadastro);
			context.SaveChanges();

			// Both emails go out only after the record is saved, and only the first is addressed
			// to the given email.
			EmailGerUtil.EnviarPreCadAnuncianteUsuario("Pré-Cadastro Anunciante\n\nOrigem: SITE RALSATIX\nEmail contato: " + email, email);

			EmailGerUtil.EnviarPreCadAnunciante("Pré-Cadastro Anunciante\n\nOrigem: SITE RALSATIX\nEmail contato: " + email);

			return true;
		}
	}
}
