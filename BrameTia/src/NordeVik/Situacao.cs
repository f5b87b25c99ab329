/*
 * Describes a situation a Pessoa can be in, with the Bloqueado flag and two colour strings, and
 * lists the people that point to it.
 */
namespace BrameTia.NordeVik;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// A person's situation (active, blocked, ...), with its display colours.
/// </summary>
public partial class Situacao
{
		/// <summary>
		/// Starts Pessoa as an empty set, so people can be added before any load.
		/// </summary>
		public Situacao() { Pessoa = new System.Collections.Generic.HashSet<Pessoa>(); }

		public int IdSituacao {set;get;}
		public bool Bloqueado {set;get;}
		public string CorFonte {set;get;}
		public string CorFundo {set;get;}
		public string Descricao {set;get;}

		public virtual System.Collections.Generic.ICollection<Pessoa> Pessoa {set;get;}
}
