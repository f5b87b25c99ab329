namespace BrameTia.NordeVik;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// A message or portfolio item shown on the home screen. Pessoa here is a plain name, not a
/// navigation.
/// </summary>
public partial class MensagemHome
{
		public int IdMensagemHome {set;get;}
		public long? TamanhoMinhatura {set;get;}
		public long? Tamanho {set;get;}
		public string CorFonte {set;get;}
		public string CorFundo {set;get;}
		public System.DateTime? DataFim {set;get;}
		public System.DateTime? DataInicio {set;get;}
		public string Grupo1 {set;get;}
		public string Grupo2 {set;get;}
		public string Grupo3 {set;get;}
		public string Idu {set;get;}
		public byte[] Imagem {set;get;}
		public bool Invisivel {set;get;}
		public bool Lixo {set;get;}
		public string Mensagem {set;get;}
		public string NomeUsuarios {set;get;}
		public bool Padrao {set;get;}
		public bool Padrao2 {set;get;}
		public string Pessoa {set;get;}
		public string Qrcode {set;get;}

}
