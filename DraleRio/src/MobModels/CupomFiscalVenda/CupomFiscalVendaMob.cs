/*
 * Plain property bag for one sale record; no member computes or checks any value.
 */
using System;

namespace DraleRio.MobModels.CupomFiscalVenda
{
    public class CupomFiscalVendaMob
    {
		public int id { get; set; }
		public DateTime data { get; set; }
		public string situacao { get; set; }
		public string corSituacao { get; set; }
		/// <summary>
		/// total, desconto and acrescimo are independent decimals; no relation between them is
		/// enforced here.
		/// </summary>
		public decimal total { get; set; }
		public decimal desconto { get; set; }
		public decimal acrescimo { get; set; }
		public string cliente { get; set; }
		public string vendedor { get; set; }
		public string referencia { get; set; }
		public string obs { get; set; }
		public string chaveNota { get; set; }

	}
}
