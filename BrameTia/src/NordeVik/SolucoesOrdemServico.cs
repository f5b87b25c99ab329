/*
 * Records one solution entry on an order: IdOrdemServico is required, while the analyst, device,
 * date and value may all be null, and Lixo is a flag kept on the row.
 */
namespace BrameTia.NordeVik;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// One solution or visit recorded on an order by an analyst.
/// </summary>
public partial class SolucoesOrdemServico
{
		public int IdSolucoesOrdemServico {set;get;}
		public string Analise {set;get;}
		public System.DateTime? Data {set;get;}
		public string Descricao {set;get;}
		/// <summary>
		/// Nullable, so IdAnalistaNavigation stays null when no analyst is set.
		/// </summary>
		public int? IdAnalista {set;get;}
		public int? IdDevices {set;get;}
		public int IdOrdemServico {set;get;}
		public string Idu {set;get;}
		public bool Lixo {set;get;}
		public decimal? Valor {set;get;}

		public virtual Pessoa IdAnalistaNavigation {set;get;}
		public virtual OrdemServico IdOrdemServicoNavigation {set;get;}
}
