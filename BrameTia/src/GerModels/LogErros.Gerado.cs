/*
 * Error log entry holding the message, details, URI, stack trace, host names, origin, user and
 * platform, a handled flag, and an optional link to a professional.
 */
namespace BrameTia.GerModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

public class LogErros
{
		public int IdLogErros {set;get;}
		public System.DateTime DataErro {set;get;}
		public string Erro {set;get;}
		public string Detalhes {set;get;}
		public string Uri {set;get;}
		public string StackTrace {set;get;}
		public string RequestHost {set;get;}
		public string HostName {set;get;}
		public bool Tratado {set;get;}
		public string Origem {set;get;}
		/// <summary>
		/// Nullable, so an error with no professional can still be logged; the navigation is then
		/// null.
		/// </summary>
		public int? IdProfissionais {set;get;}
		public string Usuario {set;get;}
		public string Plataforma {set;get;}

		public virtual Profissionais IdProfissionaisNavigation {set;get;}

}
