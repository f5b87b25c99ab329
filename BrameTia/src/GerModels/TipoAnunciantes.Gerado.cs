/*
 * Advertiser type lookup with a description and an inactive flag. It lists the Anunciantes that
 * reference it in a collection the constructor starts empty.
 */
namespace BrameTia.GerModels;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

public class TipoAnunciantes
{
		public TipoAnunciantes() { Anunciantes = new System.Collections.Generic.HashSet<Anunciantes>(); }

		public int IdTipoAnunciantes {set;get;}
		public string Descricao {set;get;}
		public bool Inativo {set;get;}

		public virtual System.Collections.Generic.ICollection<Anunciantes> Anunciantes {set;get;}
}
