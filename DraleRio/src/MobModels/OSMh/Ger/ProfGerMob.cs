/*
 * Plain settable record combining profile fields, usage counts and plan data, with no logic.
 */
using System;

namespace DraleRio.MobModels.OSMh.Ger
{
    public class ProfGerMob
    {
		public int idProfissionais { get; set; }
		public DateTime? dataCad { get; set; }
		public string nome { get; set; }
		public string telefone { get; set; }
		public string email { get; set; }
		public bool bloqueado { get; set; }
		public string motivoBloqueio { get; set; }
		public string cidade { get; set; }
		public string uf { get; set; }
		public string codigoMun { get; set; }
		public DateTime? dataUltAtu { get; set; }
		/// <summary>
		/// A decimal, while espacoStrInfo holds a separate string; nothing here keeps the two in
		/// step.
		/// </summary>
		public decimal EspacoInfo { get; set; }
		public int ClientesInfo { get; set; }
		public int DispClientesInfo { get; set; }
		public int DispProfsInfo { get; set; }
		public int ProjsInfo { get; set; }
		public int PortsInfo { get; set; }
		public int ObrasInfo { get; set; }
		/// <summary>
		/// token and tokenInfo are two independent strings.
		/// </summary>
		public string token { get; set; }
		public string espacoStrInfo { get; set; }
		public string plano { get; set; }
		/// <summary>
		/// diasStr and diasFalta are strings, so any day counts they carry are text rather than
		/// numbers.
		/// </summary>
		public string diasStr { get; set; }
		public string diasFalta { get; set; }
		public string tokenInfo { get; set; }
		public DateTime? dataExpiraPlano { get; set; }
		
	}
}
