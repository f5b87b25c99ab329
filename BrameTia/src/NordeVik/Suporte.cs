namespace BrameTia.NordeVik;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// A support period given to a person or company.
/// </summary>
public partial class Suporte
{
		public int IdSuporte {set;get;}
		public bool Ativo {set;get;}
		public System.DateTime? DataFim {set;get;}
		public System.DateTime? DataInicio {set;get;}
		public string Descricao {set;get;}
		public string Forma {set;get;}
		public string Pessoa {set;get;}

}
