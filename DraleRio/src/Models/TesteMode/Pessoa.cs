/*
 * Person record with contact, address, tax, credit, health and access data, shared by the role
 * records Clientes, Fornecedores, Funcionarios, Transportadoras and others and pointed at by many
 * transaction types. Plain fields hold the data, and Id or Codigo fields pair with navigation
 * properties that carry the linked objects. Each collection gathers the rows of another type that
 * refer back here. Some links lead to Pessoa itself, through IdVendedor, IdResponsavel and a
 * one-to-one IdPessoaNavigation. The constructor fills only the collections, so every single
 * reference must be assigned before it is read.
 */
using System;
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class Pessoa
    {
        /// <summary>
        /// Starts every collection navigation as an empty set, so callers can add or enumerate
        /// without a null check; a set ignores an item equal to one it already holds. Single
        /// references such as Fornecedores or Clientes are not set here and stay null.
        /// </summary>
        public Pessoa()
        {
            // These are the self-reference sets: people whose IdResponsavel or IdVendedor points
            // at this one collect here, the inverse side of IdResponsavelNavigation and
            // IdVendedorNavigation.
            InverseIdResponsavelNavigation = new HashSet<Pessoa>();
            InverseIdVendedorNavigation = new HashSet<Pessoa>();
            Produtos = new HashSet<Produtos>();
            Animais = new HashSet<Animais>();
            // There is one set of the same type per role. Each set holds the AvaliacoesFisicas
            // rows that refer to this person through a different field, so one evaluation can sit
            // in more than one set if this person fills more than one role.
            AvaliacoesFisicasIdCordenadorNavigation = new HashSet<AvaliacoesFisicas>();
            AvaliacoesFisicasIdPessoaNavigation = new HashSet<AvaliacoesFisicas>();
            AvaliacoesFisicasIdProfessorNavigation = new HashSet<AvaliacoesFisicas>();
            CertificadosDigitais = new HashSet<CertificadosDigitais>();
            CupomFiscalVenda = new HashSet<CupomFiscalVenda>();
            // Dav and Devolucoes are split the same way, one set per referring field (clients and
            // partner for Dav; client, employee and operator for Devolucoes).
            DavIdClientesNavigation = new HashSet<Dav>();
            DavIdParceiroNavigation = new HashSet<Dav>();
            DespesasFuncionarios = new HashSet<DespesasFuncionarios>();
            DespesasVeiculos = new HashSet<DespesasVeiculos>();
            DevolucoesIdClienteNavigation = new HashSet<Devolucoes>();
            DevolucoesIdFuncionarioNavigation = new HashSet<Devolucoes>();
            DevolucoesIdOperadorNavigation = new HashSet<Devolucoes>();
            DuplicatasRecebimento = new HashSet<DuplicatasRecebimento>();
            InsumosPessoa = new HashSet<InsumosPessoa>();
            PessoaConta = new HashSet<PessoaConta>();
        }

        public int IdPessoa { get; set; }
        public string Nome { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime DataCadastro { get; set; }
        /// <summary>
        /// Non-nullable key behind IdSituacaoNavigation; an unset value is 0, not null.
        /// </summary>
        public int IdSituacao { get; set; }
        public string Observacao { get; set; }
        public long? InscricaoEstadual { get; set; }
        public string Logradouro { get; set; }
        public string Complemento { get; set; }
        public string Numero { get; set; }
        public string Bairro { get; set; }
        public string CodigoUf { get; set; }
        public string CodigoMunicipio { get; set; }
        public string Telefone { get; set; }
        public string Telefone2 { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Like every bool? field here, this has three states: null is distinct from false, so
        /// tests should compare with true or use GetValueOrDefault.
        /// </summary>
        public bool? IsentaContribuicao { get; set; }
        public string Cep { get; set; }
        public string PontoReferencia { get; set; }
        public string Celular { get; set; }
        public string Messenger { get; set; }
        public string Facebook { get; set; }
        public string CodigoPais { get; set; }
        public int? CodigoRegimeTributario { get; set; }
        public string CnaeFiscal { get; set; }
        public bool? RecebeMerchan { get; set; }
        /// <summary>
        /// Non-nullable decimal, so an unset limit reads as 0, as does AcreDescAutomatico below.
        /// </summary>
        public decimal LimiteCredito { get; set; }
        public int? DiaVencimento { get; set; }
        public DateTime? DataUltUpdate { get; set; }
        public string CodigoProdutoPadrao { get; set; }
        public string ObsMotivo { get; set; }
        public string Filiacao { get; set; }
        public decimal AcreDescAutomatico { get; set; }
        public bool? TipoAcreDesc { get; set; }
        /// <summary>
        /// Six fixed slots, each CodProdN paired with ValorProdN; the code is a string and the
        /// value a nullable decimal, so either can be set without the other.
        /// </summary>
        public string CodProd1 { get; set; }
        public decimal? ValorProd1 { get; set; }
        public string CodProd2 { get; set; }
        public decimal? ValorProd2 { get; set; }
        public string CodProd3 { get; set; }
        public decimal? ValorProd3 { get; set; }
        public string CodProd4 { get; set; }
        public decimal? ValorProd4 { get; set; }
        public string CodProd5 { get; set; }
        public decimal? ValorProd5 { get; set; }
        public string CodProd6 { get; set; }
        public decimal? ValorProd6 { get; set; }
        public string Operador { get; set; }
        public string Apelido { get; set; }
        public bool? CreditarPessoa { get; set; }
        public string IdEstrangeiro { get; set; }
        public string Iest { get; set; }
        public bool? Importada { get; set; }
        /// <summary>
        /// Func, Forn, Transp and Cont are plain nullable flags; nothing in this class ties them to
        /// the Funcionarios, Fornecedores, Transportadoras or Contador references below.
        /// </summary>
        public bool? Func { get; set; }
        public bool? Forn { get; set; }
        public bool? Transp { get; set; }
        public bool? Cont { get; set; }
        public string WhatsMessenger { get; set; }
        public bool? EmpEmit { get; set; }
        /// <summary>
        /// These pair with IdVendedorNavigation and IdResponsavelNavigation, both leading to
        /// another Pessoa; null means no linked person.
        /// </summary>
        public int? IdVendedor { get; set; }
        public int? IdResponsavel { get; set; }
        /// <summary>
        /// IdGruposPessoa, IdPlanosPessoa and IdFichasTreino are bare numbers with no navigation
        /// object in this class.
        /// </summary>
        public int? IdGruposPessoa { get; set; }
        public int? IdPlanosPessoa { get; set; }
        public int? IdFichasTreino { get; set; }
        public bool? BloquearAcesso { get; set; }
        public string Enfermidade { get; set; }
        public string Medicacao { get; set; }
        public string Alergia { get; set; }
        public string EmergenciaLevarPara { get; set; }
        public string PlanoSaude { get; set; }
        public string PaiFoneRes { get; set; }
        public string MaeFoneRes { get; set; }
        public string ResponsavelFoneRes { get; set; }
        public string PaiFoneCom { get; set; }
        public string MaeFoneCom { get; set; }
        public string ResponsavelFoneCom { get; set; }
        public string PaiEmail { get; set; }
        public string MaeEmail { get; set; }
        public string ResponsavelEmail { get; set; }
        /// <summary>
        /// Five independent string slots, Digital1 to Digital5, with no further structure here.
        /// </summary>
        public string Digital1 { get; set; }
        public string Digital2 { get; set; }
        public string Digital3 { get; set; }
        public string Digital4 { get; set; }
        public string Digital5 { get; set; }
        public string SenhaAcesso { get; set; }
        public string CartaoAcesso { get; set; }
        public string UsuarioAcesso { get; set; }
        public int? IdTipoIe { get; set; }
        public DateTime? DataTolerancia { get; set; }
        public int? IdDevices { get; set; }
        public DateTime? DataUltCompra { get; set; }
        public bool? PessoaRma { get; set; }
        public bool? Sinaliza { get; set; }
        /// <summary>
        /// Non-nullable, unlike the Sinaliza flag above it, so an unset amount is 0.
        /// </summary>
        public decimal ValorUltSinaliza { get; set; }
        public bool? ExFunc { get; set; }

        /// <summary>
        /// IdPessoaNavigation and InverseIdPessoaNavigation are the two ends of a one-to-one link
        /// from Pessoa to Pessoa; both start null.
        /// </summary>
        public Pessoa IdPessoaNavigation { get; set; }
        public Pessoa IdResponsavelNavigation { get; set; }
        public Pessoa IdVendedorNavigation { get; set; }
        /// <summary>
        /// Back side of Fornecedores.IdFornecedoresNavigation.
        /// </summary>
        public Fornecedores Fornecedores { get; set; }
        public Pessoa InverseIdPessoaNavigation { get; set; }
        public ICollection<Pessoa> InverseIdResponsavelNavigation { get; set; }
        public ICollection<Pessoa> InverseIdVendedorNavigation { get; set; }
        /// <summary>
        /// Products whose IdPessoa refers to this person, the other side of
        /// Produtos.IdPessoaNavigation.
        /// </summary>
        public ICollection<Produtos> Produtos { get; set; }
        /// <summary>
        /// Municipality and country are reached through the string codes CodigoMunicipio and
        /// CodigoPais, not through int ids.
        /// </summary>
        public Municipios CodigoMunicipioNavigation { get; set; }
        public Paises CodigoPaisNavigation { get; set; }
        public Devices IdDevicesNavigation { get; set; }
        public Situacao IdSituacaoNavigation { get; set; }
        /// <summary>
        /// One optional record per role type, from Clientes through Transportadoras; each starts
        /// null and is present only once assigned.
        /// </summary>
        public Clientes Clientes { get; set; }
        public Contador Contador { get; set; }
        public Empresas Empresas { get; set; }
        public Funcionarios Funcionarios { get; set; }
        public PessoaFisica PessoaFisica { get; set; }
        public PessoaJuridica PessoaJuridica { get; set; }
        public Transportadoras Transportadoras { get; set; }
        public ICollection<Animais> Animais { get; set; }
        public ICollection<AvaliacoesFisicas> AvaliacoesFisicasIdCordenadorNavigation { get; set; }
        public ICollection<AvaliacoesFisicas> AvaliacoesFisicasIdPessoaNavigation { get; set; }
        public ICollection<AvaliacoesFisicas> AvaliacoesFisicasIdProfessorNavigation { get; set; }
        public ICollection<CertificadosDigitais> CertificadosDigitais { get; set; }
        public ICollection<CupomFiscalVenda> CupomFiscalVenda { get; set; }
        public ICollection<Dav> DavIdClientesNavigation { get; set; }
        public ICollection<Dav> DavIdParceiroNavigation { get; set; }
        public ICollection<DespesasFuncionarios> DespesasFuncionarios { get; set; }
        public ICollection<DespesasVeiculos> DespesasVeiculos { get; set; }
        public ICollection<Devolucoes> DevolucoesIdClienteNavigation { get; set; }
        public ICollection<Devolucoes> DevolucoesIdFuncionarioNavigation { get; set; }
        public ICollection<Devolucoes> DevolucoesIdOperadorNavigation { get; set; }
        public ICollection<DuplicatasRecebimento> DuplicatasRecebimento { get; set; }
        public ICollection<InsumosPessoa> InsumosPessoa { get; set; }
        public ICollection<PessoaConta> PessoaConta { get; set; }
    }
}
