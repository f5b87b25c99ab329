namespace BrameTia.AguaModels;
using System;

/// <summary>
/// One item line of a water-service order (table ItensOrdemServicoAgua), linked to its order by
/// IdOrdemServico and carrying the order's Idu in IduOs.
/// </summary>
public partial class ItensOrdemServicoAgua
{
		public int IdItens {set;get;}
		public int IdOrdemServico {set;get;}
		public string IduOs {set;get;}
		public int IdProdutos {set;get;}
		public string Codigo {set;get;}
		public string Descricao {set;get;}
		public decimal Quantidade {set;get;}

		public virtual OrdemServico IdOrdemServicoNavigation {set;get;}
}
