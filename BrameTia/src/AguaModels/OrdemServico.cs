namespace BrameTia.AguaModels;
using System;

/// <summary>
/// A water-service order, read from and written to the same OrdemServico table as the NordeVik
/// orders, with only the columns the water service uses. IdDestinatario is the client;
/// QuantEntrada is the count taken in when the order is opened.
/// </summary>
public partial class OrdemServico
{
		public OrdemServico() { ItensOrdemServicoAgua = new System.Collections.Generic.HashSet<ItensOrdemServicoAgua>(); }

		public int IdOrdemServico {set;get;}
		public string Idu {set;get;}
		public string IdentManual {set;get;}
		public int IdStatusOrdemServico {set;get;}
		public int? IdDestinatario {set;get;}
		public System.DateTime? DataAbertura {set;get;}
		public System.DateTime? DataConcluido {set;get;}
		public string Observacao {set;get;}
		public string CodigoUf {set;get;}
		public int? QuantEntrada {set;get;}

		public virtual Pessoa IdDestinatarioNavigation {set;get;}
		public virtual StatusOrdemServico IdStatusOrdemServicoNavigation {set;get;}
		public virtual System.Collections.Generic.ICollection<ItensOrdemServicoAgua> ItensOrdemServicoAgua {set;get;}
}
