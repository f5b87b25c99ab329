/*
 * Holds one person row as a plain class with scalar columns, single navigations and ten
 * collections of rows that point back at it. The single navigations lead to the person's city,
 * state, situation, other people and the PessoaFisica/PessoaJuridica detail. The water-service
 * Pessoa maps the Pessoa table with only Nome, Email, UsuarioAcesso, SenhaAcesso, Func, Adm and
 * IdSituacao, so those members are read by both models.
 */
namespace BrameTia.NordeVik;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// A person (client, analyst or user of the app) with address, contacts, access data and role flags.
/// PessoaFisica and PessoaJuridica share its key.
/// </summary>
public partial class Pessoa
{
		/// <summary>
		/// Creates all ten collections empty, so a new person never has a null collection to add
		/// to.
		/// </summary>
		public Pessoa() { ImagensOs = new System.Collections.Generic.HashSet<ImagensOs>(); InverseIdResponsavelNavigation = new System.Collections.Generic.HashSet<Pessoa>(); InverseIdVendedorNavigation = new System.Collections.Generic.HashSet<Pessoa>(); LogErrosAlertas = new System.Collections.Generic.HashSet<LogErrosAlertas>(); OrdemServicoIdAnalistaInicialNavigation = new System.Collections.Generic.HashSet<OrdemServico>(); OrdemServicoIdDestinatarioNavigation = new System.Collections.Generic.HashSet<OrdemServico>(); OrdemServicoIdPessoaRecebeuNavigation = new System.Collections.Generic.HashSet<OrdemServico>(); PessoaDispositivos = new System.Collections.Generic.HashSet<PessoaDispositivos>(); PessoasOrdemServico = new System.Collections.Generic.HashSet<PessoasOrdemServico>(); SolucoesOrdemServico = new System.Collections.Generic.HashSet<SolucoesOrdemServico>(); }

		public int IdPessoa {set;get;}
		public string Nome {set;get;}
		/// <summary>
		/// DataCadastro is a non-nullable DateTime, so a new Pessoa carries DateTime.MinValue until
		/// it is set.
		/// </summary>
		public System.DateTime DataCadastro {set;get;}
		/// <summary>
		/// Non-nullable here, matched by the IdSituacaoNavigation reference to Situacao below.
		/// </summary>
		public int IdSituacao {set;get;}
		public string Observacao {set;get;}
		public long? InscricaoEstadual {set;get;}
		public string Logradouro {set;get;}
		public string Complemento {set;get;}
		public string Numero {set;get;}
		public string Bairro {set;get;}
		public string CodigoUf {set;get;}
		public string CodigoMunicipio {set;get;}
		public string Telefone {set;get;}
		public string Telefone2 {set;get;}
		public string Fax {set;get;}
		public string Email {set;get;}
		public bool? IsentaContribuicao {set;get;}
		public string Cep {set;get;}
		public string PontoReferencia {set;get;}
		public string Celular {set;get;}
		public string Messenger {set;get;}
		public string Facebook {set;get;}
		public string CodigoPais {set;get;}
		public int? CodigoRegimeTributario {set;get;}
		public string CnaeFiscal {set;get;}
		public bool RecebeMerchan {set;get;}
		/// <summary>
		/// LimiteCredito, AcreDescAutomatico and ValorUltSinaliza are non-nullable decimals that
		/// start at 0, unlike the nullable ValorProd1 to ValorProd6.
		/// </summary>
		public decimal LimiteCredito {set;get;}
		public int? DiaVencimento {set;get;}
		public System.DateTime? DataUltUpdate {set;get;}
		public string CodigoProdutoPadrao {set;get;}
		public string ObsMotivo {set;get;}
		public string Filiacao {set;get;}
		public decimal AcreDescAutomatico {set;get;}
		public bool TipoAcreDesc {set;get;}
		/// <summary>
		/// Six numbered code/value pairs. The code is a string and the value a nullable decimal, so
		/// a slot can hold a code with no value.
		/// </summary>
		public string CodProd1 {set;get;}
		public decimal? ValorProd1 {set;get;}
		public string CodProd2 {set;get;}
		public decimal? ValorProd2 {set;get;}
		public string CodProd3 {set;get;}
		public decimal? ValorProd3 {set;get;}
		public string CodProd4 {set;get;}
		public decimal? ValorProd4 {set;get;}
		public string CodProd5 {set;get;}
		public decimal? ValorProd5 {set;get;}
		public string CodProd6 {set;get;}
		public decimal? ValorProd6 {set;get;}
		public string Operador {set;get;}
		public string Apelido {set;get;}
		public bool CreditarPessoa {set;get;}
		public string IdEstrangeiro {set;get;}
		public string Iest {set;get;}
		public bool Importada {set;get;}
		/// <summary>
		/// Func, Forn, Transp and Cont are independent flags, so one person can hold several of
		/// these roles at once.
		/// </summary>
		public bool Func {set;get;}
		public bool Forn {set;get;}
		public bool Transp {set;get;}
		public bool Cont {set;get;}
		public string WhatsMessenger {set;get;}
		public bool EmpEmit {set;get;}
		/// <summary>
		/// IdVendedor and IdResponsavel point at other Pessoa rows through IdVendedorNavigation and
		/// IdResponsavelNavigation. The matching Inverse collections list the people whose link
		/// points at this one.
		/// </summary>
		public int? IdVendedor {set;get;}
		public int? IdResponsavel {set;get;}
		public int? IdGruposPessoa {set;get;}
		public int? IdPlanosPessoa {set;get;}
		public int? IdFichasTreino {set;get;}
		public bool BloquearAcesso {set;get;}
		public string Enfermidade {set;get;}
		public string Medicacao {set;get;}
		public string Alergia {set;get;}
		public string EmergenciaLevarPara {set;get;}
		public string PlanoSaude {set;get;}
		public string PaiFoneRes {set;get;}
		public string MaeFoneRes {set;get;}
		public string ResponsavelFoneRes {set;get;}
		public string PaiFoneCom {set;get;}
		public string MaeFoneCom {set;get;}
		public string ResponsavelFoneCom {set;get;}
		public string PaiEmail {set;get;}
		public string MaeEmail {set;get;}
		public string ResponsavelEmail {set;get;}
		public string Digital1 {set;get;}
		public string Digital2 {set;get;}
		public string Digital3 {set;get;}
		public string Digital4 {set;get;}
		public string Digital5 {set;get;}
		public string SenhaAcesso {set;get;}
		public string CartaoAcesso {set;get;}
		public string UsuarioAcesso {set;get;}
		public int? IdTipoIe {set;get;}
		public System.DateTime? DataTolerancia {set;get;}
		public int? IdDevices {set;get;}
		public System.DateTime? DataUltCompra {set;get;}
		public bool PessoaRma {set;get;}
		public bool Sinaliza {set;get;}
		public decimal ValorUltSinaliza {set;get;}
		public bool ExFunc {set;get;}
		public bool Adm {set;get;}
		public bool App {set;get;}
		public bool EnviarSms {set;get;}
		public bool NaoExibirNasBuscas {set;get;}
		public bool QuerReceberSms {set;get;}

		public virtual Municipios CodigoMunicipioNavigation {set;get;}
		public virtual Uf CodigoUfNavigation {set;get;}
		/// <summary>
		/// IdPessoaNavigation and InverseIdPessoaNavigation are two single Pessoa references named
		/// as each other's inverse.
		/// </summary>
		public virtual Pessoa IdPessoaNavigation {set;get;}
		public virtual Pessoa IdResponsavelNavigation {set;get;}
		public virtual Situacao IdSituacaoNavigation {set;get;}
		public virtual Pessoa IdVendedorNavigation {set;get;}
		public virtual Pessoa InverseIdPessoaNavigation {set;get;}
		public virtual PessoaFisica PessoaFisica {set;get;}
		public virtual PessoaJuridica PessoaJuridica {set;get;}
		public virtual System.Collections.Generic.ICollection<ImagensOs> ImagensOs {set;get;}
		public virtual System.Collections.Generic.ICollection<Pessoa> InverseIdResponsavelNavigation {set;get;}
		public virtual System.Collections.Generic.ICollection<Pessoa> InverseIdVendedorNavigation {set;get;}
		public virtual System.Collections.Generic.ICollection<LogErrosAlertas> LogErrosAlertas {set;get;}
		/// <summary>
		/// There is one order collection for each Pessoa navigation on OrdemServico
		/// (IdAnalistaInicialNavigation, IdDestinatarioNavigation, IdPessoaRecebeuNavigation). The
		/// same order can appear in more than one of them when one person fills several roles.
		/// </summary>
		public virtual System.Collections.Generic.ICollection<OrdemServico> OrdemServicoIdAnalistaInicialNavigation {set;get;}
		public virtual System.Collections.Generic.ICollection<OrdemServico> OrdemServicoIdDestinatarioNavigation {set;get;}
		public virtual System.Collections.Generic.ICollection<OrdemServico> OrdemServicoIdPessoaRecebeuNavigation {set;get;}
		public virtual System.Collections.Generic.ICollection<PessoaDispositivos> PessoaDispositivos {set;get;}
		public virtual System.Collections.Generic.ICollection<PessoasOrdemServico> PessoasOrdemServico {set;get;}
		public virtual System.Collections.Generic.ICollection<SolucoesOrdemServico> SolucoesOrdemServico {set;get;}
}
