/*
 * State row keyed by the string CodigoUf. It links to its country through CodigoPais and holds its
 * municipalities in a collection the constructor starts empty.
 */
namespace BrameTia.GerModels;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

public class Uf
{
		public Uf() { Municipios = new System.Collections.Generic.HashSet<Municipios>();}

		public string CodigoUf {set;get;}
		public string Nome {set;get;}
		public string CodigoPais {set;get;}
		public string Codigo {set;get;}
		/// <summary>
		/// Fcp and the two rates are nullable decimals, so arithmetic that reads them needs a
		/// default for states where they are unset.
		/// </summary>
		public decimal? Fcp {set;get;}
		public decimal? AliquotaInterna {set;get;}
		public decimal? AliquotaInterestadual {set;get;}

		public virtual Paises CodigoPaisNavigation {set;get;}
		public virtual System.Collections.Generic.ICollection<Municipios> Municipios {set;get;}
}
