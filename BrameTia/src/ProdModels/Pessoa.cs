/*
 * An Entity Framework entity that maps one person row, using attributes to map each property to a
 * lower-camel-case column with length caps and explicit datetime and decimal types. Its navigation
 * properties link people to other people through three self-references (by the key itself, by
 * IdResponsavel and by IdVendedor), and link one Fornecedores and a collection of Produtos to a
 * person. Every navigation carries JsonIgnore, so Newtonsoft serializes only the scalar columns
 * and never follows the self-references, which could otherwise lead back to the same object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace BrameTia.ProdModels
{
    public class Pessoa
    {
        /// <summary>
        /// Creates the three collection navigations as empty HashSets so code can add related rows
        /// right away without null checks. The single-valued navigations stay null until they are
        /// assigned or loaded. With no Equals override in this class, the sets compare by
        /// reference, so adding the same instance twice keeps it once.
        /// </summary>
        public Pessoa()
        {
            InverseIdResponsavelNavigation = new HashSet<Pessoa>();
            InverseIdVendedorNavigation = new HashSet<Pessoa>();
            Produtos = new HashSet<Produtos>();
        }

        /// <summary>
        /// IdPessoa is the primary key and is also named as the foreign key of IdPessoaNavigation
        /// below, so that relation joins on the key column itself.
        /// </summary>
        [Key]
        [Column("idPessoa")]
        public int IdPessoa { get; set; }
        /// <summary>
        /// Required makes the column non-nullable, and DataAnnotations validation rejects null,
        /// empty or whitespace-only names. StringLength caps the name at 60 characters.
        /// </summary>
        [Required]
        [Column("nome")]
        [StringLength(60)]
        public string Nome { get; set; }
        /// <summary>
        /// Because this DateTime is not nullable, an unset value is written as default(DateTime)
        /// rather than NULL.
        /// </summary>
        [Column("dataCadastro", TypeName = "datetime")]
        public DateTime DataCadastro { get; set; }
        [Column("idSituacao")]
        public int IdSituacao { get; set; }
        [Column("observacao")]
        public string Observacao { get; set; }
        /// <summary>
        /// Stored as a long, so any leading zeros in the number are not kept.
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
        /// Length caps of 2 for CodigoUf, 7 for CodigoMunicipio and 8 for Cep fit fixed-width codes
        /// stored as text, so leading zeros survive where a numeric type would drop them.
        /// </summary>
        [Column("codigoUF")]
        [StringLength(2)]
        public string CodigoUf { get; set; }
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
        [Column("codigoPais")]
        [StringLength(5)]
        public string CodigoPais { get; set; }
        [Column("codigoRegimeTributario")]
        public int? CodigoRegimeTributario { get; set; }
        [Column("cnaeFiscal")]
        [StringLength(50)]
        public string CnaeFiscal { get; set; }
        [Column("recebeMerchan")]
        public bool? RecebeMerchan { get; set; }
        /// <summary>
        /// decimal(20, 10) leaves 10 digits before and 10 after the point, so 1234.5 is stored as
        /// 1234.5000000000, and a value with 11 or more integer digits does not fit. Because the
        /// property is not nullable, an unset limit is 0 rather than NULL.
        /// </summary>
        [Column("limiteCredito", TypeName = "decimal(20, 10)")]
        public decimal LimiteCredito { get; set; }
        /// <summary>
        /// No range attribute limits this day, so any int or null reaches the column.
        /// </summary>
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
        /// Like LimiteCredito, this is non-nullable decimal(20, 10) and defaults to 0 when unset.
        /// </summary>
        [Column("acreDescAutomatico", TypeName = "decimal(20, 10)")]
        public decimal AcreDescAutomatico { get; set; }
        [Column("tipoAcreDesc")]
        public bool? TipoAcreDesc { get; set; }
        /// <summary>
        /// CodProd1 to CodProd6 pair with ValorProd1 to ValorProd6 to form six fixed slots. Each
        /// slot holds a code of up to 60 characters and an optional decimal(20, 10) value.
        /// </summary>
        [Column("codProd1")]
        [StringLength(60)]
        public string CodProd1 { get; set; }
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
        public bool? CreditarPessoa { get; set; }
        [Column("idEstrangeiro")]
        [StringLength(20)]
        public string IdEstrangeiro { get; set; }
        [Column("iest")]
        [StringLength(20)]
        public string Iest { get; set; }
        [Column("importada")]
        public bool? Importada { get; set; }
        /// <summary>
        /// Func, Forn, Transp and Cont are nullable flags, so each one can be true, false or unset
        /// (NULL).
        /// </summary>
        [Column("func")]
        public bool? Func { get; set; }
        [Column("forn")]
        public bool? Forn { get; set; }
        [Column("transp")]
        public bool? Transp { get; set; }
        [Column("cont")]
        public bool? Cont { get; set; }
        [Column("whatsMessenger")]
        [StringLength(50)]
        public string WhatsMessenger { get; set; }
        [Column("empEmit")]
        public bool? EmpEmit { get; set; }
        /// <summary>
        /// IdVendedor and IdResponsavel are the foreign keys behind IdVendedorNavigation and
        /// IdResponsavelNavigation. A null value means the person has no such link.
        /// </summary>
        [Column("idVendedor")]
        public int? IdVendedor { get; set; }
        [Column("idResponsavel")]
        public int? IdResponsavel { get; set; }
        /// <summary>
        /// IdGruposPessoa, IdPlanosPessoa, IdFichasTreino, IdTipoIe and IdDevices have no
        /// navigation declared in this class, so EF treats them as plain integer columns.
        /// </summary>
        [Column("idGruposPessoa")]
        public int? IdGruposPessoa { get; set; }
        [Column("idPlanosPessoa")]
        public int? IdPlanosPessoa { get; set; }
        [Column("idFichasTreino")]
        public int? IdFichasTreino { get; set; }
        [Column("bloquearAcesso")]
        public bool? BloquearAcesso { get; set; }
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
        /// Digital1 to Digital5 are five separate 300-character text slots, each mapped to its own
        /// column.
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
        public bool? PessoaRma { get; set; }
        [Column("sinaliza")]
        public bool? Sinaliza { get; set; }
        /// <summary>
        /// Non-nullable decimal(20, 10), so it holds 0 until it is set.
        /// </summary>
        [Column("valorUltSinaliza", TypeName = "decimal(20, 10)")]
        public decimal ValorUltSinaliza { get; set; }
        [Column("exFunc")]
        public bool? ExFunc { get; set; }

        /// <summary>
        /// Joins on IdPessoa, the primary key, so EF pairs this reference one-to-one with
        /// InverseIdPessoaNavigation on the other end.
        /// </summary>
        [JsonIgnore]
        [ForeignKey("IdPessoa")]
        [InverseProperty("InverseIdPessoaNavigation")]
        public Pessoa IdPessoaNavigation { get; set; }
        /// <summary>
        /// This navigation is resolved through IdResponsavel, and its other end is the
        /// InverseIdResponsavelNavigation collection of the referenced person.
        /// </summary>
        [JsonIgnore]
        [ForeignKey("IdResponsavel")]
        [InverseProperty("InverseIdResponsavelNavigation")]
        public Pessoa IdResponsavelNavigation { get; set; }
        /// <summary>
        /// This navigation is resolved through IdVendedor, and its other end is the
        /// InverseIdVendedorNavigation collection of the referenced person.
        /// </summary>
        [JsonIgnore]
        [ForeignKey("IdVendedor")]
        [InverseProperty("InverseIdVendedorNavigation")]
        public Pessoa IdVendedorNavigation { get; set; }
        /// <summary>
        /// The foreign key for this one-to-one relation sits on the Fornecedores side, in its
        /// IdFornecedoresNavigation relation, not on this entity.
        /// </summary>
        [JsonIgnore]
        [InverseProperty("IdFornecedoresNavigation")]
        public Fornecedores Fornecedores { get; set; }
        /// <summary>
        /// This is a single reference, not a collection, because it is the other end of the
        /// one-to-one relation keyed by IdPessoa.
        /// </summary>
        [JsonIgnore]
        [InverseProperty("IdPessoaNavigation")]
        public Pessoa InverseIdPessoaNavigation { get; set; }
        /// <summary>
        /// Holds every person whose IdResponsavel equals this IdPessoa. For example, with IdPessoa
        /// 5, each row with IdResponsavel 5 appears here once it is loaded.
        /// </summary>
        [JsonIgnore]
        [InverseProperty("IdResponsavelNavigation")]
        public ICollection<Pessoa> InverseIdResponsavelNavigation { get; set; }
        /// <summary>
        /// Holds every person whose IdVendedor equals this IdPessoa.
        /// </summary>
        [JsonIgnore]
        [InverseProperty("IdVendedorNavigation")]
        public ICollection<Pessoa> InverseIdVendedorNavigation { get; set; }
        /// <summary>
        /// Holds the products whose IdPessoaNavigation points to this person. The constructor
        /// starts it empty, so it is never null on a new instance.
        /// </summary>
        [JsonIgnore]
        [InverseProperty("IdPessoaNavigation")]
        public ICollection<Produtos> Produtos { get; set; }
    }
}
