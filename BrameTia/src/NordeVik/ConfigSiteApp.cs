namespace BrameTia.NordeVik;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// The tenant's app settings: default e-mail and SMS texts, the SMS switches, the page size and the
/// image and video compression choices. The code keeps a single row.
/// </summary>
public partial class ConfigSiteApp
{
		public int IdConfigSiteApp {set;get;}
		public string CodigoMun {set;get;}
		public string EmailPadrao {set;get;}
		public string Info1 {set;get;}
		public string Info2 {set;get;}
		public string Info3 {set;get;}
		public decimal? Latitude {set;get;}
		public decimal? Longitude {set;get;}
		public string Municipio {set;get;}
		public bool SendSms {set;get;}
		public bool SendSms2 {set;get;}
		public bool SendSms3 {set;get;}
		public bool SendSms4 {set;get;}
		public bool SendSms5 {set;get;}
		public string SmsPadrao {set;get;}
		public int Take {set;get;}
		public string Texto1 {set;get;}
		public string Texto2 {set;get;}
		public string Texto3 {set;get;}
		public string Texto4 {set;get;}
		public int TipoCompressaoImg {set;get;}
		public int TipoCompressaoVideo {set;get;}

}
