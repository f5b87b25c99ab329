namespace BrameTia.NordeVik;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// An order status with its colours, the notices it sends and whether it closes or cancels the order.
/// </summary>
public partial class StatusOrdemServico
{
		public StatusOrdemServico() { OrdemServico = new System.Collections.Generic.HashSet<OrdemServico>(); }

		public int IdStatusOrdemServico {set;get;}
		public bool CancelaOs {set;get;}
		public string CorFonte {set;get;}
		public string CorFundo {set;get;}
		public string Descricao {set;get;}
		public bool EtapaContrato {set;get;}
		public bool FechaOs {set;get;}
		public int? PosicaoData {set;get;}
		public bool SendEmail {set;get;}
		public bool SendSms {set;get;}
		public bool SendWhats {set;get;}
		public string TextoEmail {set;get;}
		public string TextoSms {set;get;}
		public string TextoWhats {set;get;}

		public virtual System.Collections.Generic.ICollection<OrdemServico> OrdemServico {set;get;}
}
