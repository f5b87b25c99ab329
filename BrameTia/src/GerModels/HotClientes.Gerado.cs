/*
 * Standalone contact record with name, email, occupation, registration date, nullable email flags
 * and four free-text fields. It has no links to other entities.
 */
namespace BrameTia.GerModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

public class HotClientes
{
		public int IdHotClientes {set;get;}
		public System.DateTime DataCad {set;get;}
		public string Nome {set;get;}
		public string Email {set;get;}
		public string Ocupacao {set;get;}
		/// <summary>
		/// Each of these flags can be true, false or unset, and null is distinct from false when
		/// queried.
		/// </summary>
		public bool? EmailCad {set;get;}
		public bool? EmailAviso1 {set;get;}
		public bool? EmailAviso2 {set;get;}
		public bool? EmailAviso3 {set;get;}
		public bool? EmailAviso4 {set;get;}
		public string Info1 {set;get;}
		public string Info2 {set;get;}
		public string Info3 {set;get;}
		public string Info4 {set;get;}
}
