namespace BrameTia.NordeVik;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// One logged error or alert of the tenant, optionally tied to a person.
/// </summary>
public partial class LogErrosAlertas
{
		public int IdLogErrosAlertas {set;get;}
		public System.DateTime? Data {set;get;}
		public string Detalhes {set;get;}
		public string Erro {set;get;}
		public string HostName {set;get;}
		public int? Id1 {set;get;}
		public int? Id2 {set;get;}
		public int? IdPessoa {set;get;}
		public int? IdTipoErroAlerta {set;get;}
		public string RequestHost {set;get;}
		public string StackTrace {set;get;}
		public bool Tratado {set;get;}
		public string Uri {set;get;}

		public virtual Pessoa IdPessoaNavigation {set;get;}
}
