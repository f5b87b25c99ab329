namespace BrameTia.NordeVik;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// The company data of a Pessoa; IdPessoaJuridica is the IdPessoa of that person.
/// </summary>
public partial class PessoaJuridica
{
		public int IdPessoaJuridica {set;get;}
		public long? Cnpj {set;get;}
		public System.DateTime? DataUltUpdate {set;get;}
		public string InscricaoMunicipal {set;get;}
		public string NomeFantasia {set;get;}
		public string PessoaContato {set;get;}

		public virtual Pessoa IdPessoaJuridicaNavigation {set;get;}
}
