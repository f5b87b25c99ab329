namespace BrameTia.AguaModels;
using System;

/// <summary>
/// A person of the Pessoa table, with the columns the water service needs to log a user in
/// (UsuarioAcesso or Email with SenhaAcesso, Func, Adm, IdSituacao) and to name a client.
/// </summary>
public partial class Pessoa
{
		public int IdPessoa {set;get;}
		public string Nome {set;get;}
		public string Email {set;get;}
		public string UsuarioAcesso {set;get;}
		public string SenhaAcesso {set;get;}
		public bool Func {set;get;}
		public bool Adm {set;get;}
		public int IdSituacao {set;get;}
}
