/*
 * Municipality keyed by string codes. It links to its state through CodigoUf and
 * CodigoUfNavigation, matching the Municipios collection on Uf.
 */
namespace BrameTia.GerModels;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

public class Municipios
{
		public string CodigoMunicipio {set;get;}
		public string Nome {set;get;}
		public string CodigoUf {set;get;}

		public virtual Uf CodigoUfNavigation {set;get;}
}
