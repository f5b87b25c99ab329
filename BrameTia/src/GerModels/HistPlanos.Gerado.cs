/*
 * Entity that records one plan transaction: its value, date, expiry, device token, and per-channel
 * prices and product ids. It has optional links to one plan and one professional.
 */
namespace BrameTia.GerModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

public class HistPlanos
{
		/// <summary>
		/// Starts the Profissionais collection empty, so code can add to it on a new record without
		/// a null check. This collection is a separate link from IdProfissionaisNavigation, because
		/// Profissionais also holds its own IdHistPlanos.
		/// </summary>
		public HistPlanos() { Profissionais = new System.Collections.Generic.HashSet<Profissionais>();}

		public int IdHistPlanos {set;get;}
		public System.DateTimeOffset? DataTransacao {set;get;}
		public decimal? Valor {set;get;}
		public int? IdProfissionais {set;get;}
		public int? IdPlanos {set;get;}
		public string Info1 {set;get;}
		public string Info2 {set;get;}
		public string Info3 {set;get;}
		public string Info4 {set;get;}
		public string SerializeObj {set;get;}
		public bool Ok {set;get;}
		public System.DateTime? DataExpiraPlano {set;get;}
		public string TokenDispositivo {set;get;}
		/// <summary>
		/// Planos has price and product id columns with the same names. These are stored
		/// separately, so a record keeps whatever values were written into it even if the plan row
		/// changes.
		/// </summary>
		public decimal PrecoIos {set;get;}
		public decimal PrecoAndroid {set;get;}
		public decimal PrecoPagSeguro {set;get;}
		public decimal PrecoGenerico {set;get;}
		public string IdProdIos {set;get;}
		public string IdProdAndroid {set;get;}
		public string IdProdPagSeguro {set;get;}
		public string IdProdGenerico {set;get;}
		public bool? Produto {set;get;}

		public virtual Planos IdPlanosNavigation {set;get;}
		public virtual Profissionais IdProfissionaisNavigation {set;get;}
		public virtual System.Collections.Generic.ICollection<Profissionais> Profissionais {set;get;}
}
