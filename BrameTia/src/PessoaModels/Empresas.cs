/*
 * Maps the Empresas table as an EF Core entity holding one company's settings as dozens of flags,
 * counters, series numbers and texts, along with two sets of certificate bytes and passwords. Its
 * key is shared with Pessoa, and it exposes the Funcionarios rows that point back to it. Both
 * navigations carry JsonIgnore, so serialized output holds only the column values.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrameTia.PessoaModels
{
    public class Empresas
    {
        /// <summary>
        /// Starting with an empty set lets code add employees to a new company without a null
        /// check; EF adds to this set when the relation is loaded.
        /// </summary>
        public Empresas()
        {
            Funcionarios = new HashSet<Funcionarios>();
        }

        /// <summary>
        /// Also the foreign key to Pessoa (see IdEmpresaNavigation), so a company row carries the
        /// same id as its person row.
        /// </summary>
        [Key]
        [Column("idEmpresa")]
        public int IdEmpresa { get; set; }
        /// <summary>
        /// Only the Column strings reach the database, so a property can be renamed without
        /// touching the mapping, but a Column string must match the real column name exactly.
        /// </summary>
        [Column("insentivadora_cultural")]
        public bool InsentivadoraCultural { get; set; }
        /// <summary>
        /// Non-nullable ints and bools like this one are written as 0 or false when a new entity is
        /// saved without setting them, never as NULL.
        /// </summary>
        [Column("serieNFE")]
        public int SerieNfe { get; set; }
        [Column("serieNFSE")]
        public int SerieNfse { get; set; }
        [Column("diasVencimentoDAV")]
        public int DiasVencimentoDav { get; set; }
        /// <summary>
        /// Mapped to a binary column; null leaves the column empty.
        /// </summary>
        [Column("certificadoDigital")]
        public byte[] CertificadoDigital { get; set; }
        /// <summary>
        /// Required makes the column NOT NULL, so saving a company with this left null fails at the
        /// database.
        /// </summary>
        [Required]
        [Column("versaoXMLNFe")]
        [StringLength(50)]
        public string VersaoXmlnfe { get; set; }
        [Column("serieNotaManual")]
        public int SerieNotaManual { get; set; }
        [Column("codigoNumericoNFe")]
        public int CodigoNumericoNfe { get; set; }
        [Column("tipoAmbienteNFe")]
        public int TipoAmbienteNfe { get; set; }
        /// <summary>
        /// text columns carry no length cap, unlike the StringLength fields, which limit values to
        /// the given count.
        /// </summary>
        [Column("stringConexaoLocal", TypeName = "text")]
        public string StringConexaoLocal { get; set; }
        [Column("importacaoDadosDiaria")]
        public bool ImportacaoDadosDiaria { get; set; }
        /// <summary>
        /// TypeName pins the column to datetime instead of the provider's default type for
        /// DateTime.
        /// </summary>
        [Column("horarioImportacao", TypeName = "datetime")]
        public DateTime? HorarioImportacao { get; set; }
        /// <summary>
        /// A plain nullable id with no navigation, so this class maps no relationship for it.
        /// </summary>
        [Column("idParametrosGerais")]
        public int? IdParametrosGerais { get; set; }
        [Column("validadeCertificadoDigital", TypeName = "datetime")]
        public DateTime? ValidadeCertificadoDigital { get; set; }
        [Column("descricaoCertificadoDigital")]
        [StringLength(200)]
        public string DescricaoCertificadoDigital { get; set; }
        [Column("ultimaImportacaoDados", TypeName = "datetime")]
        public DateTime? UltimaImportacaoDados { get; set; }
        [Column("atualizacaoDicionarios")]
        public int AtualizacaoDicionarios { get; set; }
        [Column("senhaCertificado")]
        [StringLength(200)]
        public string SenhaCertificado { get; set; }
        [Column("pedirSenhaCertificado")]
        public bool PedirSenhaCertificado { get; set; }
        [Column("prazoOS")]
        public int PrazoOs { get; set; }
        [Column("maxOSdia")]
        public int MaxOsdia { get; set; }
        [Column("tituloOS1")]
        [StringLength(400)]
        public string TituloOs1 { get; set; }
        [Column("tituloOS2")]
        [StringLength(400)]
        public string TituloOs2 { get; set; }
        [Column("obsRecibo")]
        [StringLength(400)]
        public string ObsRecibo { get; set; }
        [Column("dataUltUpdate", TypeName = "datetime")]
        public DateTime? DataUltUpdate { get; set; }
        [Column("tituloDemo")]
        [StringLength(200)]
        public string TituloDemo { get; set; }
        [Column("tituloAvisoCliente")]
        [StringLength(200)]
        public string TituloAvisoCliente { get; set; }
        [Column("tituloAvisoEmp")]
        [StringLength(200)]
        public string TituloAvisoEmp { get; set; }
        [Column("avisoCliente", TypeName = "text")]
        public string AvisoCliente { get; set; }
        [Column("avisoEmp", TypeName = "text")]
        public string AvisoEmp { get; set; }
        [Column("comentarioPadraoCupom", TypeName = "text")]
        public string ComentarioPadraoCupom { get; set; }
        [Column("usaECF")]
        public bool UsaEcf { get; set; }
        [Column("naoExibeEstoque")]
        public bool NaoExibeEstoque { get; set; }
        [Column("exibeTodasPessoas")]
        public bool ExibeTodasPessoas { get; set; }
        /// <summary>
        /// Nullable flags such as this one can come back as null, so readers must choose what an
        /// unset value means; the plain bool columns read as false instead.
        /// </summary>
        [Column("asyncAdiciona")]
        public bool? AsyncAdiciona { get; set; }
        [Column("asyncCarrega")]
        public bool? AsyncCarrega { get; set; }
        [Column("avisaSemEstoqueInicial")]
        public bool AvisaSemEstoqueInicial { get; set; }
        [Column("printProdForn")]
        public bool PrintProdForn { get; set; }
        [Column("naoCancelaItemVenda")]
        public bool NaoCancelaItemVenda { get; set; }
        [Column("tipoDevolucaoPadrao")]
        public int TipoDevolucaoPadrao { get; set; }
        [Column("naoImprimeLogo")]
        public bool NaoImprimeLogo { get; set; }
        [Column("naoImprimeGrade")]
        public bool NaoImprimeGrade { get; set; }
        /// <summary>
        /// Required plus a length of 1 means DataAnnotations validation accepts exactly one
        /// character, since an empty string fails Required and the column cannot be NULL.
        /// </summary>
        [Required]
        [Column("tabelaProdutosPadrao")]
        [StringLength(1)]
        public string TabelaProdutosPadrao { get; set; }
        [Required]
        [Column("tabelaProdutosEtiquetas")]
        [StringLength(1)]
        public string TabelaProdutosEtiquetas { get; set; }
        [Column("buscaProdPadrao")]
        public int BuscaProdPadrao { get; set; }
        [Column("usarBalancaEAN")]
        public bool UsarBalancaEan { get; set; }
        /// <summary>
        /// decimal(20, 10) keeps 10 digits after the point and 10 before it: 12.5 is stored as
        /// 12.5000000000, and 10,000,000,000 or more does not fit.
        /// </summary>
        [Column("acreDescAutomatico", TypeName = "decimal(20, 10)")]
        public decimal AcreDescAutomatico { get; set; }
        [Column("tipoAcreDesc")]
        public bool TipoAcreDesc { get; set; }
        [Column("permiteLancaAcreSangria")]
        public bool PermiteLancaAcreSangria { get; set; }
        [Column("barRestaurante")]
        public bool BarRestaurante { get; set; }
        [Column("abrirReferenciaNovaVenda")]
        public bool AbrirReferenciaNovaVenda { get; set; }
        [Column("blockTipoBuscaProd")]
        public bool BlockTipoBuscaProd { get; set; }
        [Column("buscaProdPadraoAdm")]
        public int BuscaProdPadraoAdm { get; set; }
        [Column("buscaAllFornNFe")]
        public bool BuscaAllFornNfe { get; set; }
        [Column("alertarAchaVariosProd")]
        public bool AlertarAchaVariosProd { get; set; }
        [Column("naoImprmirInfoEmpNaoFiscal")]
        public bool NaoImprmirInfoEmpNaoFiscal { get; set; }
        [Column("buscaProdEnter")]
        public bool BuscaProdEnter { get; set; }
        [Column("naoAtualizarProdBusca")]
        public bool NaoAtualizarProdBusca { get; set; }
        [Column("naoImprmirDocCliEmpNaoFiscal")]
        public bool NaoImprmirDocCliEmpNaoFiscal { get; set; }
        [Column("imprimirViaCozinha")]
        public bool ImprimirViaCozinha { get; set; }
        [Column("naoUsaEANNFe")]
        public bool NaoUsaEannfe { get; set; }
        [Column("posicaoTotEsquerdaPDV")]
        public bool PosicaoTotEsquerdaPdv { get; set; }
        [Column("naoAtualizaProdIni")]
        public bool NaoAtualizaProdIni { get; set; }
        [Column("buscaProdAdm")]
        public int BuscaProdAdm { get; set; }
        [Column("buscaProdPdv")]
        public int BuscaProdPdv { get; set; }
        [Column("printInteligenteCupom")]
        public bool PrintInteligenteCupom { get; set; }
        [Column("serieNFCE")]
        public int SerieNfce { get; set; }
        /// <summary>
        /// Nullable 64-bit value, so NULL and 0 stay distinct.
        /// </summary>
        [Column("nsuDFe")]
        public long? NsuDfe { get; set; }
        [Column("csc")]
        [StringLength(50)]
        public string Csc { get; set; }
        [Column("idCSC")]
        public int? IdCsc { get; set; }
        [Column("NFCE")]
        public bool Nfce { get; set; }
        [Column("NFCETodas")]
        public bool Nfcetodas { get; set; }
        [Column("cupomXVendas")]
        public int CupomXvendas { get; set; }
        [Column("obsDAV")]
        [StringLength(200)]
        public string ObsDav { get; set; }
        /// <summary>
        /// No StringLength or TypeName, so the provider's default string type is used with no
        /// length limit set.
        /// </summary>
        [Column("msgContingenciaNFEPadrao")]
        public string MsgContingenciaNfepadrao { get; set; }
        [Column("msgContingenciaNFE65")]
        public string MsgContingenciaNfe65 { get; set; }
        [Column("usarContingenciaNFE65")]
        public bool UsarContingenciaNfe65 { get; set; }
        [Column("viasContingenciaNFE65")]
        public int ViasContingenciaNfe65 { get; set; }
        [Column("contingenciaNFCeFalhaCom")]
        public bool? ContingenciaNfceFalhaCom { get; set; }
        [Column("outroReciboBoleto")]
        public bool OutroReciboBoleto { get; set; }
        [Column("novaNFEEmitenteNoDestino")]
        public bool NovaNfeemitenteNoDestino { get; set; }
        [Column("exbiriFornBuscaProd")]
        public bool ExbiriFornBuscaProd { get; set; }
        [Column("abrirBuscaProdSempre")]
        public bool AbrirBuscaProdSempre { get; set; }
        [Column("naoPrintDesconto")]
        public bool NaoPrintDesconto { get; set; }
        [Column("naoPrintAcrescimo")]
        public bool NaoPrintAcrescimo { get; set; }
        [Column("naoFazerNotaDevolucao")]
        public bool NaoFazerNotaDevolucao { get; set; }
        [Column("comentarioPreVenda")]
        public string ComentarioPreVenda { get; set; }
        [Column("comentarioDAV")]
        public string ComentarioDav { get; set; }
        [Column("avisoCobranca")]
        public string AvisoCobranca { get; set; }
        [Column("pedirAtendenteMesa")]
        public bool PedirAtendenteMesa { get; set; }
        [Column("cobrancasFolha")]
        public int CobrancasFolha { get; set; }
        [Column("tituloCobranca")]
        public string TituloCobranca { get; set; }
        /// <summary>
        /// Same shape as CertificadoDigital and SenhaCertificado: raw bytes here and a password of
        /// up to 200 characters below.
        /// </summary>
        [Column("certificadoDigitalFake")]
        public byte[] CertificadoDigitalFake { get; set; }
        [Column("senhaCertificadoFake")]
        [StringLength(200)]
        public string SenhaCertificadoFake { get; set; }
        [Column("diasNFOffline")]
        public int DiasNfoffline { get; set; }
        [Column("atuProdMesa")]
        public bool AtuProdMesa { get; set; }
        [Column("instrucoesBoleto")]
        [StringLength(200)]
        public string InstrucoesBoleto { get; set; }
        [Column("comentarioOS")]
        public string ComentarioOs { get; set; }
        [Column("comentarioOSGenerica")]
        public string ComentarioOsgenerica { get; set; }

        /// <summary>
        /// JsonIgnore keeps the person out of serialized output, so a company serializes without
        /// pulling in its Pessoa.
        /// </summary>
        [JsonIgnore]
        [ForeignKey(nameof(IdEmpresa))]
        [InverseProperty(nameof(Pessoa.Empresas))]
        public Pessoa IdEmpresaNavigation { get; set; }
        /// <summary>
        /// The string must match the navigation property name on Funcionarios; if that property is
        /// renamed, EF fails only when building the model, while nameof would catch the change at
        /// compile time.
        /// </summary>
        [JsonIgnore]
        [InverseProperty("IdEmpresasNavigation")]
        public ICollection<Funcionarios> Funcionarios { get; set; }
    }
}
