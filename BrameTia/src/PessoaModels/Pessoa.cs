/*
 * Maps the person row that Fornecedores, Funcionarios, Municipios and Paises relate to. IdPessoa
 * is the key that one-to-one extension rows such as Fornecedores and Funcionarios reuse as their
 * own, CodigoMunicipio and CodigoPais point to lookup rows, and IdVendedor and IdResponsavel point
 * to other Pessoa rows. Navigations that lead to other Pessoa rows or to lists of related rows
 * carry JsonIgnore, while lookups, Situacao and the one-to-one extensions are written out with the
 * Pessoa when loaded. The constructor sets every collection navigation to an empty set before EF
 * populates it.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrameTia.PessoaModels
{
    public partial class Pessoa
    {
        /// <summary>
        /// Sets the four collection navigations to empty sets so Add works on a new Pessoa before
        /// it is saved or loaded.
        /// </summary>
        public Pessoa()
        {
            InverseIdResponsavelNavigation = new HashSet<Pessoa>();
            InverseIdVendedorNavigation = new HashSet<Pessoa>();
            PessoaConta = new HashSet<PessoaConta>();
            PessoaProdutos = new HashSet<PessoaProdutos>();
        }

        /// <summary>
        /// Fornecedores and Funcionarios use this same value as their own key, so one of those rows
        /// exists only alongside the Pessoa with the same id.
        /// </summary>
        [Key]
        [Column("idPessoa")]
        public int IdPessoa { get; set; }
        /// <summary>
        /// Required maps the column as non-nullable and StringLength(60) sets its maximum length;
        /// both also apply wherever DataAnnotations validation runs.
        /// </summary>
        [Required]
        [Column("nome")]
        [StringLength(60)]
        public string Nome { get; set; }
        /// <summary>
        /// Non-nullable, so an unassigned value is DateTime.MinValue, year 1, which lies outside
        /// the range the datetime column type accepts; assign it before saving.
        /// </summary>
        [Column("dataCadastro", TypeName = "datetime")]
        public DateTime DataCadastro { get; set; }
        /// <summary>
        /// Required foreign key to Situacao through IdSituacaoNavigation; because it is not
        /// nullable, the default 0 has to match an existing Situacao key.
        /// </summary>
        [Column("idSituacao")]
        public int IdSituacao { get; set; }
        [Column("observacao")]
        public string Observacao { get; set; }
        /// <summary>
        /// Stored as a 64-bit number, so leading zeros in an entered value are not kept.
        /// </summary>
        [Column("inscricaoEstadual")]
        public long? InscricaoEstadual { get; set; }
        [Column("logradouro")]
        [StringLength(60)]
        public string Logradouro { get; set; }
        [Column("complemento")]
        [StringLength(60)]
        public string Complemento { get; set; }
        [Column("numero")]
        [StringLength(60)]
        public string Numero { get; set; }
        [Column("bairro")]
        [StringLength(60)]
        public string Bairro { get; set; }
        /// <summary>
        /// CodigoUf is a plain two-character column with no relationship declared on it, unlike
        /// CodigoMunicipio and CodigoPais.
        /// </summary>
        [Column("codigoUF")]
        [StringLength(2)]
        public string CodigoUf { get; set; }
        /// <summary>
        /// Optional foreign key to Municipios.CodigoMunicipio; null leaves
        /// CodigoMunicipioNavigation null, and the shared StringLength(7) keeps both columns the
        /// same size.
        /// </summary>
        [Column("codigoMunicipio")]
        [StringLength(7)]
        public string CodigoMunicipio { get; set; }
        [Column("telefone")]
        [StringLength(20)]
        public string Telefone { get; set; }
        [Column("telefone2")]
        [StringLength(20)]
        public string Telefone2 { get; set; }
        [Column("fax")]
        [StringLength(20)]
        public string Fax { get; set; }
        [Column("email")]
        [StringLength(60)]
        public string Email { get; set; }
        [Column("isentaContribuicao")]
        public bool? IsentaContribuicao { get; set; }
        [Column("cep")]
        [StringLength(8)]
        public string Cep { get; set; }
        [Column("pontoReferencia")]
        [StringLength(200)]
        public string PontoReferencia { get; set; }
        [Column("celular")]
        [StringLength(20)]
        public string Celular { get; set; }
        [Column("messenger")]
        [StringLength(200)]
        public string Messenger { get; set; }
        [Column("facebook")]
        [StringLength(200)]
        public string Facebook { get; set; }
        /// <summary>
        /// Optional foreign key to Paises.CodigoPais, sized to the same five characters as the key
        /// it references.
        /// </summary>
        [Column("codigoPais")]
        [StringLength(5)]
        public string CodigoPais { get; set; }
        [Column("codigoRegimeTributario")]
        public int? CodigoRegimeTributario { get; set; }
        [Column("cnaeFiscal")]
        [StringLength(50)]
        public string CnaeFiscal { get; set; }
        [Column("recebeMerchan")]
        public bool RecebeMerchan { get; set; }
        /// <summary>
        /// Non-nullable decimal(20, 10), so a new Pessoa starts at 0 and values can have at most
        /// ten digits before the point.
        /// </summary>
        [Column("limiteCredito", TypeName = "decimal(20, 10)")]
        public decimal LimiteCredito { get; set; }
        [Column("diaVencimento")]
        public int? DiaVencimento { get; set; }
        [Column("dataUltUpdate", TypeName = "datetime")]
        public DateTime? DataUltUpdate { get; set; }
        [Column("codigoProdutoPadrao")]
        [StringLength(50)]
        public string CodigoProdutoPadrao { get; set; }
        [Column("obsMotivo")]
        public string ObsMotivo { get; set; }
        [Column("filiacao")]
        [StringLength(200)]
        public string Filiacao { get; set; }
        /// <summary>
        /// Non-nullable like LimiteCredito, so it reads 0 until set.
        /// </summary>
        [Column("acreDescAutomatico", TypeName = "decimal(20, 10)")]
        public decimal AcreDescAutomatico { get; set; }
        [Column("tipoAcreDesc")]
        public bool TipoAcreDesc { get; set; }
        /// <summary>
        /// CodProd1 to CodProd6 each pair with the ValorProd of the same number; the six slots are
        /// fixed columns, so a seventh pair needs a new column rather than a new row.
        /// </summary>
        [Column("codProd1")]
        [StringLength(60)]
        public string CodProd1 { get; set; }
        /// <summary>
        /// Nullable, so an unused slot can hold null rather than 0.
        /// </summary>
        [Column("valorProd1", TypeName = "decimal(20, 10)")]
        public decimal? ValorProd1 { get; set; }
        [Column("codProd2")]
        [StringLength(60)]
        public string CodProd2 { get; set; }
        [Column("valorProd2", TypeName = "decimal(20, 10)")]
        public decimal? ValorProd2 { get; set; }
        [Column("codProd3")]
        [StringLength(60)]
        public string CodProd3 { get; set; }
        [Column("valorProd3", TypeName = "decimal(20, 10)")]
        public decimal? ValorProd3 { get; set; }
        [Column("codProd4")]
        [StringLength(60)]
        public string CodProd4 { get; set; }
        [Column("valorProd4", TypeName = "decimal(20, 10)")]
        public decimal? ValorProd4 { get; set; }
        [Column("codProd5")]
        [StringLength(60)]
        public string CodProd5 { get; set; }
        [Column("valorProd5", TypeName = "decimal(20, 10)")]
        public decimal? ValorProd5 { get; set; }
        [Column("codProd6")]
        [StringLength(60)]
        public string CodProd6 { get; set; }
        [Column("valorProd6", TypeName = "decimal(20, 10)")]
        public decimal? ValorProd6 { get; set; }
        [Column("operador")]
        [StringLength(200)]
        public string Operador { get; set; }
        [Column("apelido")]
        [StringLength(200)]
        public string Apelido { get; set; }
        [Column("creditarPessoa")]
        public bool CreditarPessoa { get; set; }
        [Column("idEstrangeiro")]
        [StringLength(20)]
        public string IdEstrangeiro { get; set; }
        [Column("iest")]
        [StringLength(20)]
        public string Iest { get; set; }
        [Column("importada")]
        public bool Importada { get; set; }
        [Column("func")]
        public bool Func { get; set; }
        [Column("forn")]
        public bool Forn { get; set; }
        [Column("transp")]
        public bool Transp { get; set; }
        [Column("cont")]
        public bool Cont { get; set; }
        [Column("whatsMessenger")]
        [StringLength(50)]
        public string WhatsMessenger { get; set; }
        [Column("empEmit")]
        public bool EmpEmit { get; set; }
        /// <summary>
        /// Optional self-reference to another Pessoa through IdVendedorNavigation; that Pessoa
        /// lists this row in its InverseIdVendedorNavigation.
        /// </summary>
        [Column("idVendedor")]
        public int? IdVendedor { get; set; }
        /// <summary>
        /// Same self-reference pattern as IdVendedor, paired with IdResponsavelNavigation and
        /// InverseIdResponsavelNavigation.
        /// </summary>
        [Column("idResponsavel")]
        public int? IdResponsavel { get; set; }
        /// <summary>
        /// IdGruposPessoa, IdPlanosPessoa, IdFichasTreino, IdTipoIe and IdDevices have no
        /// navigation or ForeignKey in this class, so EF maps them as plain columns.
        /// </summary>
        [Column("idGruposPessoa")]
        public int? IdGruposPessoa { get; set; }
        [Column("idPlanosPessoa")]
        public int? IdPlanosPessoa { get; set; }
        [Column("idFichasTreino")]
        public int? IdFichasTreino { get; set; }
        [Column("bloquearAcesso")]
        public bool BloquearAcesso { get; set; }
        [Column("enfermidade")]
        [StringLength(200)]
        public string Enfermidade { get; set; }
        [Column("medicacao")]
        [StringLength(200)]
        public string Medicacao { get; set; }
        [Column("alergia")]
        [StringLength(200)]
        public string Alergia { get; set; }
        [Column("emergenciaLevarPara")]
        [StringLength(200)]
        public string EmergenciaLevarPara { get; set; }
        [Column("planoSaude")]
        [StringLength(200)]
        public string PlanoSaude { get; set; }
        [Column("paiFoneRes")]
        [StringLength(30)]
        public string PaiFoneRes { get; set; }
        [Column("maeFoneRes")]
        [StringLength(30)]
        public string MaeFoneRes { get; set; }
        [Column("responsavelFoneRes")]
        [StringLength(30)]
        public string ResponsavelFoneRes { get; set; }
        [Column("paiFoneCom")]
        [StringLength(30)]
        public string PaiFoneCom { get; set; }
        [Column("maeFoneCom")]
        [StringLength(30)]
        public string MaeFoneCom { get; set; }
        [Column("responsavelFoneCom")]
        [StringLength(30)]
        public string ResponsavelFoneCom { get; set; }
        [Column("paiEMail")]
        [StringLength(200)]
        public string PaiEmail { get; set; }
        [Column("maeEmail")]
        [StringLength(200)]
        public string MaeEmail { get; set; }
        [Column("responsavelEMail")]
        [StringLength(200)]
        public string ResponsavelEmail { get; set; }
        /// <summary>
        /// Digital1 to Digital5 are five fixed 300-character columns, not a child collection.
        /// </summary>
        [Column("digital1")]
        [StringLength(300)]
        public string Digital1 { get; set; }
        [Column("digital2")]
        [StringLength(300)]
        public string Digital2 { get; set; }
        [Column("digital3")]
        [StringLength(300)]
        public string Digital3 { get; set; }
        [Column("digital4")]
        [StringLength(300)]
        public string Digital4 { get; set; }
        [Column("digital5")]
        [StringLength(300)]
        public string Digital5 { get; set; }
        [Column("senhaAcesso")]
        [StringLength(300)]
        public string SenhaAcesso { get; set; }
        [Column("cartaoAcesso")]
        [StringLength(300)]
        public string CartaoAcesso { get; set; }
        [Column("usuarioAcesso")]
        [StringLength(300)]
        public string UsuarioAcesso { get; set; }
        [Column("idTipoIE")]
        public int? IdTipoIe { get; set; }
        [Column("dataTolerancia", TypeName = "datetime")]
        public DateTime? DataTolerancia { get; set; }
        [Column("idDevices")]
        public int? IdDevices { get; set; }
        [Column("dataUltCompra", TypeName = "datetime")]
        public DateTime? DataUltCompra { get; set; }
        [Column("pessoaRMA")]
        public bool PessoaRma { get; set; }
        [Column("sinaliza")]
        public bool Sinaliza { get; set; }
        /// <summary>
        /// Non-nullable, so it reads 0 until set, independently of the Sinaliza flag.
        /// </summary>
        [Column("valorUltSinaliza", TypeName = "decimal(20, 10)")]
        public decimal ValorUltSinaliza { get; set; }
        [Column("exFunc")]
        public bool ExFunc { get; set; }

        /// <summary>
        /// Not ignored in JSON, so serializing a Pessoa writes the loaded Municipios; that type
        /// ignores its Pessoa list, which stops the loop back here.
        /// </summary>
        [ForeignKey("CodigoMunicipio")]
        [InverseProperty("Pessoa")]
        public Municipios CodigoMunicipioNavigation { get; set; }
        /// <summary>
        /// Serialized the same way as CodigoMunicipioNavigation, with Paises ignoring its own
        /// Pessoa list.
        /// </summary>
        [ForeignKey("CodigoPais")]
        [InverseProperty("Pessoa")]
        public Paises CodigoPaisNavigation { get; set; }
        /// <summary>
        /// Left out of JSON along with its partner InverseIdPessoaNavigation, so serialization
        /// never follows this key-to-key link.
        /// </summary>
        [JsonIgnore]
        [ForeignKey("IdPessoa")]
        [InverseProperty("InverseIdPessoaNavigation")]
        public Pessoa IdPessoaNavigation { get; set; }
        /// <summary>
        /// Both ends of this self-reference are left out of JSON, so a serialized Pessoa shows
        /// IdResponsavel only as the number.
        /// </summary>
        [JsonIgnore]
        [ForeignKey("IdResponsavel")]
        [InverseProperty("InverseIdResponsavelNavigation")]
        public Pessoa IdResponsavelNavigation { get; set; }
        /// <summary>
        /// Written to JSON with the Pessoa, unlike the self-references; the link is required
        /// because IdSituacao is non-nullable.
        /// </summary>
        [ForeignKey("IdSituacao")]
        [InverseProperty("Pessoa")]
        public Situacao IdSituacaoNavigation { get; set; }
        [JsonIgnore]
        [ForeignKey("IdVendedor")]
        [InverseProperty("InverseIdVendedorNavigation")]
        public Pessoa IdVendedorNavigation { get; set; }
        /// <summary>
        /// Each one-to-one navigation from here to Transportadoras names its partner on the other
        /// type through InverseProperty; these are written to JSON when loaded, and the partners
        /// Fornecedores and Funcionarios ignore their way back.
        /// </summary>
        [InverseProperty("IdClientesNavigation")]
        public Clientes Clientes { get; set; }
        [InverseProperty("IdContadorNavigation")]
        public Contador Contador { get; set; }
        [InverseProperty("IdEmpresaNavigation")]
        public Empresas Empresas { get; set; }
        [InverseProperty("IdFornecedoresNavigation")]
        public Fornecedores Fornecedores { get; set; }
        [InverseProperty("IdFuncionariosNavigation")]
        public Funcionarios Funcionarios { get; set; }
        [JsonIgnore]
        [InverseProperty("IdPessoaNavigation")]
        public Pessoa InverseIdPessoaNavigation { get; set; }
        [InverseProperty("IdPessoaFisicaNavigation")]
        public PessoaFisica PessoaFisica { get; set; }
        [InverseProperty("IdPessoaJuridicaNavigation")]
        public PessoaJuridica PessoaJuridica { get; set; }
        [InverseProperty("IdTransportadorasNavigation")]
        public Transportadoras Transportadoras { get; set; }
        /// <summary>
        /// Holds the Pessoa rows whose IdResponsavel equals this IdPessoa; EF fills it from that
        /// foreign key, and adding a Pessoa here sets its IdResponsavel when changes are saved.
        /// </summary>
        [JsonIgnore]
        [InverseProperty("IdResponsavelNavigation")]
        public ICollection<Pessoa> InverseIdResponsavelNavigation { get; set; }
        /// <summary>
        /// Mirrors InverseIdResponsavelNavigation for IdVendedor, holding the rows that name this
        /// Pessoa as their IdVendedor.
        /// </summary>
        [JsonIgnore]
        [InverseProperty("IdVendedorNavigation")]
        public ICollection<Pessoa> InverseIdVendedorNavigation { get; set; }
        /// <summary>
        /// Left out of JSON like the other collections here, so the PessoaConta and PessoaProdutos
        /// lists never appear in a serialized Pessoa.
        /// </summary>
        [JsonIgnore]
        [InverseProperty("IdPessoaNavigation")]
        public ICollection<PessoaConta> PessoaConta { get; set; }
        [JsonIgnore]
        [InverseProperty("IdPessoaNavigation")]
        public ICollection<PessoaProdutos> PessoaProdutos { get; set; }
    }
}
