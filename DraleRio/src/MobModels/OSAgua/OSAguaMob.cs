/*
 * Plain settable record of status, client, date and note fields, with no logic.
 */
using System;

namespace DraleRio.MobModels.OSAgua
{
    public class OSAguaMob
    {
		public int idOS { get; set; }
		public string iduOS { get; set; }
		public int idStatusOS { get; set; }
		public string descricaoStatus { get; set; }
		public string corStatus { get; set; }

		public string identManual { get; set; }
		public int idCliente { get; set; }
		public int quantEntrada { get; set; }	
		public string nomeCliente { get; set; }
		/// <summary>
		/// Both dates are nullable, so null can mean not yet set; fechada is a separate flag that
		/// is not derived from dataConcluida.
		/// </summary>
		public DateTime? dataAbertura { get; set; }
		public DateTime? dataConcluida { get; set; }
		public string obs { get; set; }
		public bool fechada { get; set; }
		public string codigoUf { get; set; }

	}
}
