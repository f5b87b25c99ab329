/*
 * Maps one device token row of a person: IdPessoa holds the owning Pessoa's key, and
 * IdPessoaNavigation is that object, virtual so a lazy-loading proxy can fill it.
 */
namespace BrameTia.NordeVik;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// A push token of a person's device.
/// </summary>
public partial class PessoaDispositivos
{
		public int IdPessoaDispositivos {set;get;}
		public System.DateTime? DataToken {set;get;}
		public int IdPessoa {set;get;}
		public bool Inativa {set;get;}
		public string Info1 {set;get;}
		public string Info2 {set;get;}
		public string Info3 {set;get;}
		public string Token {set;get;}

		public virtual Pessoa IdPessoaNavigation {set;get;}
}
