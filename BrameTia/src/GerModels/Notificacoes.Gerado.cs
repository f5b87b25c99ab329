/*
 * Notification from an optional professional, with type, title, message, destination and result
 * fields. It holds a collection of NotificacoesDestinatarios rows that point back to it through
 * IdNotificacoes.
 */
namespace BrameTia.GerModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

public class Notificacoes
{
		/// <summary>
		/// The recipient collection starts empty, so rows can be added to a new notification before
		/// it is saved.
		/// </summary>
		public Notificacoes() { NotificacoesDestinatarios = new System.Collections.Generic.HashSet<NotificacoesDestinatarios>();}

		public int IdNotificacoes {set;get;}
		public System.DateTime? DataNotificacao {set;get;}
		public string Tipo {set;get;}
		public string Mensagem {set;get;}
		public int? IdProfissionais {set;get;}
		public bool? Ok {set;get;}
		public string Erro {set;get;}
		public string Titulo {set;get;}
		public string Destino {set;get;}
		public bool ClienteErro {set;get;}

		public virtual Profissionais IdProfissionaisNavigation {set;get;}
		public virtual System.Collections.Generic.ICollection<NotificacoesDestinatarios> NotificacoesDestinatarios {set;get;}
}
