/*
 * Keys a state by the string CodigoUf rather than a number, and links it to its municipalities,
 * its people and, through two separate relationships, to orders.
 */
namespace BrameTia.NordeVik;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// A state keyed by its 2-character code, with its tax rates.
/// </summary>
public partial class Uf
{
		/// <summary>
		/// Every collection starts empty, so callers can add to any of them before loading.
		/// </summary>
		public Uf() { Municipios = new System.Collections.Generic.HashSet<Municipios>(); OrdemServicoCodigoUfNavigation = new System.Collections.Generic.HashSet<OrdemServico>(); OrdemServicoCodigoUfrefNavigation = new System.Collections.Generic.HashSet<OrdemServico>(); Pessoa = new System.Collections.Generic.HashSet<Pessoa>(); }

		public string CodigoUf {set;get;}
		public string Nome {set;get;}
		public string CodigoPais {set;get;}
		public string Codigo {set;get;}
		/// <summary>
		/// The tax fields are nullable decimals, so a state can exist with no rate set.
		/// </summary>
		public decimal? Fcp {set;get;}
		public decimal? AliquotaInterna {set;get;}
		public decimal? AliquotaInterestadual {set;get;}

		public virtual System.Collections.Generic.ICollection<Municipios> Municipios {set;get;}
		/// <summary>
		/// Two OrdemServico collections are kept, one for each relationship, so orders that use
		/// this state in either role are not mixed together.
		/// </summary>
		public virtual System.Collections.Generic.ICollection<OrdemServico> OrdemServicoCodigoUfNavigation {set;get;}
		public virtual System.Collections.Generic.ICollection<OrdemServico> OrdemServicoCodigoUfrefNavigation {set;get;}
		public virtual System.Collections.Generic.ICollection<Pessoa> Pessoa {set;get;}
}
