/*
 * Advertiser plan offer with description, value, product quota, validity days and PagSeguro
 * fields. Its purchase records sit in PlanosAnunciantesHist, which the constructor starts empty.
 */
namespace BrameTia.GerModels;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

public class PlanosAnunciantes
{
		public PlanosAnunciantes() { PlanosAnunciantesHist = new System.Collections.Generic.HashSet<PlanosAnunciantesHist>(); }

		public int IdPlanosAnunciantes {set;get;}
		public string Descricao {set;get;}
		public string Detalhamento {set;get;}
		public decimal Valor {set;get;}
		public int QtdProdutos {set;get;}
		public int DiasValidade {set;get;}
		public string CodigoPagSeguro {set;get;}
		public string DescricaoPagSeguro {set;get;}
		public int QuantPagSeguro {set;get;}
		/// <summary>
		/// Nullable, so a plan can be active, inactive or unset; a filter on true skips the unset
		/// ones.
		/// </summary>
		public bool? Ativo {set;get;}

		public virtual System.Collections.Generic.ICollection<PlanosAnunciantesHist> PlanosAnunciantesHist {set;get;}
}
