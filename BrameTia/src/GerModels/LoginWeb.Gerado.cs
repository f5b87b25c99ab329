/*
 * Standalone record that pairs a code with a token, an ok flag and an optional login time. It has
 * no links to other entities.
 */
namespace BrameTia.GerModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

public class LoginWeb
{
		public int IdLoginWeb {set;get;}
		public string Codigo {set;get;}
		public string Token {set;get;}
		public bool Ok {set;get;}
		public System.DateTime? DataLogin {set;get;}
}
