/*
 * Holds one city row with a link to its state and to the rows that point at it. There are two
 * order collections because an order has two Municipios navigations (CodigoMunicipioNavigation and
 * CodigoMunicipioRefNavigation), plus one collection of people.
 */
namespace BrameTia.NordeVik;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// A city keyed by its 7-character code; CodigoUf links it to its Uf row.
/// </summary>
public partial class Municipios
{
		/// <summary>
		/// Starts all three collections empty, so a new city can take orders or people before it is
		/// saved.
		/// </summary>
		public Municipios() { OrdemServicoCodigoMunicipioNavigation = new System.Collections.Generic.HashSet<OrdemServico>(); OrdemServicoCodigoMunicipioRefNavigation = new System.Collections.Generic.HashSet<OrdemServico>(); Pessoa = new System.Collections.Generic.HashSet<Pessoa>(); }

		public string CodigoMunicipio {set;get;}
		public string Nome {set;get;}
		public string CodigoUf {set;get;}

		public virtual Uf CodigoUfNavigation {set;get;}
		public virtual System.Collections.Generic.ICollection<OrdemServico> OrdemServicoCodigoMunicipioNavigation {set;get;}
		public virtual System.Collections.Generic.ICollection<OrdemServico> OrdemServicoCodigoMunicipioRefNavigation {set;get;}
		public virtual System.Collections.Generic.ICollection<Pessoa> Pessoa {set;get;}
}
