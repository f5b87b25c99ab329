/*
 * Device of a professional, holding a token with its date, an inactive flag and info fields. The
 * optional IdProfissionais links to the owner. The collection, started empty, lists the
 * notification recipient rows that reference this device.
 */
namespace BrameTia.GerModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

public class ProfissionaisDispositivos
{
		public ProfissionaisDispositivos() { NotificacoesDestinatarios = new System.Collections.Generic.HashSet<NotificacoesDestinatarios>(); }

		public int IdProfissionaisDispositivos {set;get;}
		public int? IdProfissionais {set;get;}
		public string Token {set;get;}
		public System.DateTime? DataToken {set;get;}
		public bool Inativa {set;get;}
		public string Info1 {set;get;}
		public string Info2 {set;get;}
		public string Info3 {set;get;}

		public virtual Profissionais IdProfissionaisNavigation {set;get;}
		public virtual System.Collections.Generic.ICollection<NotificacoesDestinatarios> NotificacoesDestinatarios {set;get;}
}
