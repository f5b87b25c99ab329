/*
 * Main professional account entity, covering contact and address data, login and block state,
 * appearance settings, push toggles and messages, storage figures, usage counters, plan and expiry
 * data, and removal state. It links to one plan and one history record. It lists the rows of nine
 * other entities that reference it, and the constructor starts all nine collections empty so a new
 * account can be filled before saving.
 */
using Microsoft.EntityFrameworkCore;
namespace BrameTia.GerModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

public class Profissionais
{
		/// <summary>
		/// Each collection is its own HashSet. Assigning a collection through its setter replaces
		/// the empty default, so later adds depend on what was assigned.
		/// </summary>
		public Profissionais() { AlteracoesEspaco = new System.Collections.Generic.HashSet<AlteracoesEspaco>(); Clicks = new System.Collections.Generic.HashSet<Clicks>(); Clientes = new System.Collections.Generic.HashSet<Clientes>(); ClientesProfissionais = new System.Collections.Generic.HashSet<ClientesProfissionais>(); FeedBack = new System.Collections.Generic.HashSet<FeedBack>(); HistPlanos = new System.Collections.Generic.HashSet<HistPlanos>(); LogErros = new System.Collections.Generic.HashSet<LogErros>(); Notificacoes = new System.Collections.Generic.HashSet<Notificacoes>(); ProfissionaisDispositivos = new System.Collections.Generic.HashSet<ProfissionaisDispositivos>(); }

		public int IdProfissionais {set;get;}
		public System.DateTime? DataCad {set;get;}
		public string Nome {set;get;}
		public string Telefone {set;get;}
		public string Email {set;get;}
		public string Token {set;get;}
		public string SenhaAcesso {set;get;}
		public bool Bloqueado {set;get;}
		public string MotivoBloqueio {set;get;}
		public string StringConexaoBanco {set;get;}
		public string CorFonte {set;get;}
		public string CorFundo {set;get;}
		public string NomeFonte {set;get;}
		public string Biografia {set;get;}
		public string Instagram {set;get;}
		public string Facebook {set;get;}
		public string Telefone1 {set;get;}
		public string Telefone2 {set;get;}
		public int? IdPessoa {set;get;}
		public string CorFonteMenu {set;get;}
		public string CorFundoMenu {set;get;}
		public string Logradouro {set;get;}
		public string Complemento {set;get;}
		public string Numero {set;get;}
		public string Bairro {set;get;}
		public string CodigoMunicipio {set;get;}
		public string Cep {set;get;}
		public bool AppMh {set;get;}
		public string CorSite {set;get;}
		public string CodigoId {set;get;}
		public int? IdPlanos {set;get;}
		/// <summary>
		/// Push1 to Push7 pair with MsgPush1 to MsgPush7 by number. The pairs for 6 and 7 are
		/// declared further down, after the space fields.
		/// </summary>
		public bool Push1 {set;get;}
		public bool Push2 {set;get;}
		public bool Push3 {set;get;}
		public bool Push4 {set;get;}
		public bool Push5 {set;get;}
		public string MsgPush1 {set;get;}
		public string MsgPush2 {set;get;}
		public string MsgPush3 {set;get;}
		public string MsgPush4 {set;get;}
		public string MsgPush5 {set;get;}
		/// <summary>
		/// EspacoAtual, EspacoOcupado and DataEspacoAtual are nullable, so any comparison against
		/// the int AlertarEspacoPercentual, which is 0 on a new instance, needs null handling.
		/// </summary>
		public decimal? EspacoAtual {set;get;}
		public System.DateTime? DataEspacoAtual {set;get;}
		public bool? ValidarEspacoAtual {set;get;}
		public decimal? EspacoOcupado {set;get;}
		public int AlertarEspacoPercentual {set;get;}
		public string MsgPush6 {set;get;}
		public bool Push6 {set;get;}
		public string MsgPush7 {set;get;}
		public bool Push7 {set;get;}
		/// <summary>
		/// This is an int column, not a link to the LoginWeb entity; that class has no field
		/// pointing back at professionals.
		/// </summary>
		public int LoginWeb {set;get;}
		/// <summary>
		/// The counters from EspacoInfo to ObrasInfo are non-nullable and start at 0 on a new
		/// instance. Nothing in this class derives them or EspacoStrInfo.
		/// </summary>
		public decimal EspacoInfo {set;get;}
		public int ClientesInfo {set;get;}
		public int DispClientesInfo {set;get;}
		public int DispProfsInfo {set;get;}
		public int ProjsInfo {set;get;}
		public int PortsInfo {set;get;}
		public int ObrasInfo {set;get;}
		/// <summary>
		/// A string column separate from the Uf entity. The address reaches a municipality only
		/// through the CodigoMunicipio string, with no navigation property.
		/// </summary>
		public string Uf {set;get;}
		public System.DateTime? DataUltAtu {set;get;}
		public string EspacoStrInfo {set;get;}
		public int TempoDemo {set;get;}
		public System.DateTime? DataExpiraPlano {set;get;}
		/// <summary>
		/// Points to one HistPlanos record, while HistPlanos has its own IdProfissionais and this
		/// class has the HistPlanos collection below. These are distinct links, and setting one
		/// here does not update the other.
		/// </summary>
		public int? IdHistPlanos {set;get;}
		/// <summary>
		/// Removal is recorded in three columns: this flag is non-nullable, while the reason and
		/// date may be null independently of it.
		/// </summary>
		public bool Removido {set;get;}
		public string MotivoRemovido {set;get;}
		public System.DateTime? DataRemovido {set;get;}

		public virtual HistPlanos IdHistPlanosNavigation {set;get;}
		public virtual Planos IdPlanosNavigation {set;get;}
		public virtual System.Collections.Generic.ICollection<AlteracoesEspaco> AlteracoesEspaco {set;get;}
		public virtual System.Collections.Generic.ICollection<Clicks> Clicks {set;get;}
		public virtual System.Collections.Generic.ICollection<Clientes> Clientes {set;get;}
		public virtual System.Collections.Generic.ICollection<ClientesProfissionais> ClientesProfissionais {set;get;}
		public virtual System.Collections.Generic.ICollection<FeedBack> FeedBack {set;get;}
		public virtual System.Collections.Generic.ICollection<HistPlanos> HistPlanos {set;get;}
		public virtual System.Collections.Generic.ICollection<LogErros> LogErros {set;get;}
		public virtual System.Collections.Generic.ICollection<Notificacoes> Notificacoes {set;get;}
		public virtual System.Collections.Generic.ICollection<ProfissionaisDispositivos> ProfissionaisDispositivos {set;get;}
}
