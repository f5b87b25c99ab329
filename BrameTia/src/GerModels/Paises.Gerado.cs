/*
 * Country keyed by a string code, with its states in the Uf collection, which the constructor
 * starts empty.
 */
namespace BrameTia.GerModels;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

public class Paises
{
		public Paises() { Uf = new System.Collections.Generic.HashSet<Uf>();}

		public string CodigoPais {set;get;}
		public string Nome {set;get;}

		public virtual System.Collections.Generic.ICollection<Uf> Uf {set;get;}
}
