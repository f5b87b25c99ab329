/*
 * Purchase record linking one advertiser to one advertiser plan. It holds the plan's value, quota,
 * validity and PagSeguro fields in its own columns, plus a paid flag, dates, an invoice flag and
 * free-text fields.
 */
namespace BrameTia.GerModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

public class PlanosAnunciantesHist
{
		public int IdPlanosAnunciantesHist {set;get;}
		/// <summary>
		/// Both foreign keys are non-nullable, so a record cannot exist without an advertiser and a
		/// plan.
		/// </summary>
		public int IdAnunciantes {set;get;}
		public int IdPlanosAnunciantes {set;get;}
		public decimal Valor {set;get;}
		public int QtdProdutos {set;get;}
		public int DiasValidade {set;get;}
		public string CodigoPagSeguro {set;get;}
		public string DescricaoPagSeguro {set;get;}
		public int QuantPagSeguro {set;get;}
		public bool Pago {set;get;}
		public System.DateTime? DataPago {set;get;}
		public System.DateTime? DataTransacao {set;get;}
		public string Info1 {set;get;}
		public string Info2 {set;get;}
		public string Info3 {set;get;}
		public string Id {set;get;}
		public bool NotaEmitida {set;get;}

		public virtual Anunciantes IdAnunciantesNavigation {set;get;}
		public virtual PlanosAnunciantes IdPlanosAnunciantesNavigation {set;get;}
}
