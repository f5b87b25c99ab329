/*
 * Plan catalogue entry with a description, a price and product id per sales channel, per-channel
 * availability flags, an inactive flag, a product flag and an optional space amount. It lists the
 * history records and professionals that reference it.
 */
namespace BrameTia.GerModels;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

public class Planos
{
		/// <summary>
		/// Both collections start as empty HashSets, so a new plan can take history rows and
		/// professionals without a null check.
		/// </summary>
		public Planos() { HistPlanos = new System.Collections.Generic.HashSet<HistPlanos>(); Profissionais = new System.Collections.Generic.HashSet<Profissionais>(); }

		public int IdPlanos {set;get;}
		public string Descricao {set;get;}
		public decimal PrecoIos {set;get;}
		public decimal PrecoAndroid {set;get;}
		public decimal PrecoPagSeguro {set;get;}
		public decimal PrecoGenerico {set;get;}
		public string IdProdIos {set;get;}
		public string IdProdAndroid {set;get;}
		public string IdProdPagSeguro {set;get;}
		public string IdProdGenerico {set;get;}
		public bool LojaIos {set;get;}
		public bool LojaAndroid {set;get;}
		public bool LojaPagSeguro {set;get;}
		public bool LojaGenerico {set;get;}
		public bool Inativa {set;get;}
		public string Info1 {set;get;}
		public string Info2 {set;get;}
		public string Info3 {set;get;}
		public string Info4 {set;get;}
		/// <summary>
		/// Non-nullable here, while the same-named field on HistPlanos is bool?. Copying a value
		/// from a history row therefore needs a choice for null.
		/// </summary>
		public bool Produto {set;get;}
		public decimal? Espaco {set;get;}

		public virtual System.Collections.Generic.ICollection<HistPlanos> HistPlanos {set;get;}
		public virtual System.Collections.Generic.ICollection<Profissionais> Profissionais {set;get;}
}
