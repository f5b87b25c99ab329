/*
 * Recipient row of a notification, carrying a token and its own ok and error result. It belongs to
 * exactly one notification. Because both device ids are nullable, it may point at a client device,
 * a professional device, or neither.
 */
namespace BrameTia.GerModels;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

public class NotificacoesDestinatarios
{
		public int IdNotificacoesDestinatarios {set;get;}
		public int? IdClientesDispositivos {set;get;}
		public int? IdProfissionaisDispositivos {set;get;}
		public string Token {set;get;}
		public bool? Ok {set;get;}
		public string Erro {set;get;}
		public int IdNotificacoes {set;get;}

		public virtual ClientesDispositivos IdClientesDispositivosNavigation {set;get;}
		public virtual Notificacoes IdNotificacoesNavigation {set;get;}
		public virtual ProfissionaisDispositivos IdProfissionaisDispositivosNavigation {set;get;}
}
