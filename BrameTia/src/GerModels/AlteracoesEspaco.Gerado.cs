namespace BrameTia.GerModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// One change of a professional's storage space: the new space and when it took effect.
/// </summary>
public class AlteracoesEspaco
{
		public int IdAlteracoesEspaco {set;get;}
		public System.DateTime? DataEspacoAtual {set;get;}
		public decimal? EspacoAtual {set;get;}
		/// <summary>
		/// Required: the relationship is configured with ClientSetNull, as for a mandatory link.
		/// </summary>
		public int IdProfissionais {set;get;}

		public virtual Profissionais IdProfissionaisNavigation {set;get;}
}
