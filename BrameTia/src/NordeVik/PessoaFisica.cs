namespace BrameTia.NordeVik;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// The individual's data of a Pessoa; IdPessoaFisica is the IdPessoa of that person.
/// </summary>
public partial class PessoaFisica
{
		public int IdPessoaFisica {set;get;}
		public int? CodigoEstadoCivil {set;get;}
		public int? CodigoSexo {set;get;}
		public long? Cpf {set;get;}
		public System.DateTime? DataNascimento {set;get;}
		public System.DateTime? DataUltUpdate {set;get;}
		public int? DiaNascimento {set;get;}
		public int? MesNascimento {set;get;}
		public long? Rg {set;get;}
		public string TipoRg {set;get;}

		public virtual Pessoa IdPessoaFisicaNavigation {set;get;}
}
