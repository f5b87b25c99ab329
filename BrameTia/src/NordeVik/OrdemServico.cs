/*
 * Holds one order row as a plain class: scalar columns, eight single navigations (two Municipios,
 * two Uf, three Pessoa and one status) and three child collections. The class shares its name with
 * the water-service OrdemServico but sits in another namespace and has far more members, with no
 * QuantEntrada or item collection. Code that imports both namespaces needs the namespace to tell
 * them apart.
 */
namespace BrameTia.NordeVik;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

/// <summary>
/// A service order (project): its address and reference address, the ten stage dates with their
/// status flags and deadlines, the values, and the people it points at.
/// </summary>
public partial class OrdemServico
{
		/// <summary>
		/// Starts the three child collections empty, so a new order can take images, people and
		/// solutions before it is saved.
		/// </summary>
		public OrdemServico() { ImagensOs = new System.Collections.Generic.HashSet<ImagensOs>(); PessoasOrdemServico = new System.Collections.Generic.HashSet<PessoasOrdemServico>(); SolucoesOrdemServico = new System.Collections.Generic.HashSet<SolucoesOrdemServico>(); }

		public int IdOrdemServico {set;get;}
		/// <summary>
		/// Each address field has a Ref twin (Bairro/BairroRef, Cep/CepRef and so on), and the city
		/// and state codes come in pairs too, each with its own navigation below.
		/// </summary>
		public string Bairro {set;get;}
		public string BairroRef {set;get;}
		public string Cep {set;get;}
		public string CepRef {set;get;}
		public string CodigoMunicipio {set;get;}
		public string CodigoMunicipioRef {set;get;}
		public string CodigoUf {set;get;}
		public string CodigoUfref {set;get;}
		public string Complemento {set;get;}
		public string ComplementoRef {set;get;}
		public System.DateTime? DataAbertura {set;get;}
		public System.DateTime? DataAgendamento {set;get;}
		public System.DateTime? DataConcluido {set;get;}
		public System.DateTime? DataEntregue {set;get;}
		/// <summary>
		/// The numbered sets are in name order, so DataExec10 sits between DataExec1 and DataExec2.
		/// The same holds for DataRef, PrazoRef and Status, so find these members by number, not by
		/// position.
		/// </summary>
		public System.DateTime? DataExec1 {set;get;}
		public System.DateTime? DataExec10 {set;get;}
		public System.DateTime? DataExec2 {set;get;}
		public System.DateTime? DataExec3 {set;get;}
		public System.DateTime? DataExec4 {set;get;}
		public System.DateTime? DataExec5 {set;get;}
		public System.DateTime? DataExec6 {set;get;}
		public System.DateTime? DataExec7 {set;get;}
		public System.DateTime? DataExec8 {set;get;}
		public System.DateTime? DataExec9 {set;get;}
		public System.DateTime? DataNovaOs {set;get;}
		public System.DateTime? DataRef1 {set;get;}
		public System.DateTime? DataRef10 {set;get;}
		public System.DateTime? DataRef2 {set;get;}
		public System.DateTime? DataRef3 {set;get;}
		public System.DateTime? DataRef4 {set;get;}
		public System.DateTime? DataRef5 {set;get;}
		public System.DateTime? DataRef6 {set;get;}
		public System.DateTime? DataRef7 {set;get;}
		public System.DateTime? DataRef8 {set;get;}
		public System.DateTime? DataRef9 {set;get;}
		public System.DateTime? DataValidadeContrato {set;get;}
		public decimal? Desconto {set;get;}
		public string Descricao {set;get;}
		public string DescricaoMais {set;get;}
		public string DescricaoMais2 {set;get;}
		public string DescricaoOcorrencia {set;get;}
		public string DescricaoPontuacao {set;get;}
		public string DescricaoRef {set;get;}
		public bool Externa {set;get;}
		public bool Faturada {set;get;}
		public int? Garantia {set;get;}
		public int? IdAnalistaInicial {set;get;}
		public int? IdAnimais {set;get;}
		public int? IdCupomFiscalVenda {set;get;}
		public int? IdDestinatario {set;get;}
		public int? IdDevices {set;get;}
		public int? IdDevolucoes {set;get;}
		public int? IdEcf {set;get;}
		public int? IdFormaPagamento {set;get;}
		public int? IdPessoaRecebeu {set;get;}
		public int? IdPreVendas {set;get;}
		public int? IdRequisicao {set;get;}
		public int? IdSatisfacaoOrdemServico {set;get;}
		/// <summary>
		/// Unlike the other foreign-key ids, which are int?, this one is a plain int, so a new
		/// order reads status 0 until one is assigned.
		/// </summary>
		public int IdStatusOrdemServico {set;get;}
		public int? IdTipoOs {set;get;}
		public int? IdVeiculos {set;get;}
		public int? IdVendedor {set;get;}
		public string IdentManual {set;get;}
		public string Idu {set;get;}
		public bool Lixo {set;get;}
		public string LogAcoes {set;get;}
		public string Logradouro {set;get;}
		public string LogradouroRef {set;get;}
		public bool Manutencao {set;get;}
		public string MotivoCancelamento {set;get;}
		public string Numero {set;get;}
		public int NumeroFotos {set;get;}
		public string NumeroRef {set;get;}
		public string ObsInterna {set;get;}
		public string ObsSatisfacao {set;get;}
		public string Observacao {set;get;}
		public string Operador {set;get;}
		public bool PagamentoParcial {set;get;}
		public int? Parcelas {set;get;}
		public string PessoaContato {set;get;}
		public string PontoReferencia {set;get;}
		public string PontoReferenciaRef {set;get;}
		public int? Pontuacao {set;get;}
		public int? Prazo {set;get;}
		public int? PrazoRef1 {set;get;}
		public int? PrazoRef10 {set;get;}
		public int? PrazoRef2 {set;get;}
		public int? PrazoRef3 {set;get;}
		public int? PrazoRef4 {set;get;}
		public int? PrazoRef5 {set;get;}
		public int? PrazoRef6 {set;get;}
		public int? PrazoRef7 {set;get;}
		public int? PrazoRef8 {set;get;}
		public int? PrazoRef9 {set;get;}
		public int? Reunioes {set;get;}
		public bool Status1 {set;get;}
		public bool Status10 {set;get;}
		public bool Status2 {set;get;}
		public bool Status3 {set;get;}
		public bool Status4 {set;get;}
		public bool Status5 {set;get;}
		public bool Status6 {set;get;}
		public bool Status7 {set;get;}
		public bool Status8 {set;get;}
		public bool Status9 {set;get;}
		public string Telefone {set;get;}
		/// <summary>
		/// Valor is the only non-nullable money field, so a new order reads 0 here while Valor2,
		/// ValorEntrada, ValorProd, ValorServ and Desconto read null.
		/// </summary>
		public decimal Valor {set;get;}
		public decimal? Valor2 {set;get;}
		public decimal? ValorEntrada {set;get;}
		public decimal? ValorProd {set;get;}
		public decimal? ValorServ {set;get;}
		public int? Visitas {set;get;}
		public int? VisitasExtras {set;get;}

		/// <summary>
		/// City and state come in main and Ref pairs, matching CodigoMunicipio/CodigoMunicipioRef
		/// and CodigoUf/CodigoUfref.
		/// </summary>
		public virtual Municipios CodigoMunicipioNavigation {set;get;}
		public virtual Municipios CodigoMunicipioRefNavigation {set;get;}
		public virtual Uf CodigoUfNavigation {set;get;}
		public virtual Uf CodigoUfrefNavigation {set;get;}
		/// <summary>
		/// Three Pessoa links, each paired by name with an int? id above, so any of them may be
		/// absent on a given order.
		/// </summary>
		public virtual Pessoa IdAnalistaInicialNavigation {set;get;}
		public virtual Pessoa IdDestinatarioNavigation {set;get;}
		public virtual Pessoa IdPessoaRecebeuNavigation {set;get;}
		public virtual StatusOrdemServico IdStatusOrdemServicoNavigation {set;get;}
		public virtual System.Collections.Generic.ICollection<ImagensOs> ImagensOs {set;get;}
		public virtual System.Collections.Generic.ICollection<PessoasOrdemServico> PessoasOrdemServico {set;get;}
		public virtual System.Collections.Generic.ICollection<SolucoesOrdemServico> SolucoesOrdemServico {set;get;}
}
