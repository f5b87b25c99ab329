namespace BrameTia.AguaModels;
using System;

/// <summary>
/// An order status of the StatusOrdemServico table, read for its name, its colour and whether it
/// closes the order.
/// </summary>
public partial class StatusOrdemServico
{
		public int IdStatusOrdemServico {set;get;}
		public string Descricao {set;get;}
		public string CorFundo {set;get;}
		public bool FechaOs {set;get;}
}
