namespace BrameTia.NordeVik;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// A person taking part in an order, with the share and notification choices for that order.
/// </summary>
public partial class PessoasOrdemServico
{
		public int IdPessoasOrdemServico {set;get;}
		public bool Auto {set;get;}
		public int IdOrdemServico {set;get;}
		public int IdPessoa {set;get;}
		public bool NaoParticipou {set;get;}
		public string Nome {set;get;}
		public string Obs {set;get;}
		public decimal? Percentual {set;get;}
		public bool SendEmail {set;get;}
		public bool SendSms {set;get;}
		public string Setor {set;get;}
		public string Usuario {set;get;}

		public virtual OrdemServico IdOrdemServicoNavigation {set;get;}
		public virtual Pessoa IdPessoaNavigation {set;get;}
}
