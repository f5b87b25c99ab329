namespace BrameTia.NordeVik;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// One e-mail or SMS sent by the system, with its outcome.
/// </summary>
public partial class EmaisEnviados
{
		public int IdEmaisEnviados {set;get;}
		public string Assunto {set;get;}
		public bool ComAnexo {set;get;}
		public System.DateTime? DataEnvio {set;get;}
		public string De {set;get;}
		public string Descricao {set;get;}
		public string Erro {set;get;}
		public string Mensagem {set;get;}
		public bool Ok {set;get;}
		public string Para {set;get;}

}
