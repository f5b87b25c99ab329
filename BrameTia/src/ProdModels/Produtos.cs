/*
 * Maps one product row to a relational table through Entity Framework Core data annotations. Each
 * property names its column, SQL type and length, and each navigation states which foreign-key
 * property and which property on the other type form its relationship. The class holds no logic:
 * EF Core reads these attributes when it builds its model, fills the scalar properties from query
 * results and fills navigations when they are included or otherwise loaded. The same object is
 * also serialized with Newtonsoft.Json, where three navigations are hidden by JsonIgnore. Nullable
 * CLR types mark the columns that accept NULL and the relationships that are optional.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

namespace BrameTia.ProdModels
{
    /// <summary>
    /// Has no behavior beyond its constructor; every mapping rule sits in the attributes on the
    /// properties.
    /// </summary>
    public class Produtos
    {
        /// <summary>
        /// Starts ComposicaoProdutos as an empty HashSet so code can add components to a new
        /// product without a null check. ProdutosSeriais gets no such start and stays null until it
        /// is assigned or populated by EF Core.
        /// </summary>
        public Produtos()
        {
            ComposicaoProdutos = new HashSet<ComposicaoProdutos>();
        }

        /// <summary>
        /// Primary key, mapped to column idProdutos; the same property is also named as the foreign
        /// key of IdProdutosNavigation further down.
        /// </summary>
        [Key]
        [Column("idProdutos")]
        public int IdProdutos { get; set; }
        [Column("descricaoAlternativa")]
        [StringLength(120)]
        public string DescricaoAlternativa { get; set; }
        /// <summary>
        /// Dates are nullable DateTime mapped to the datetime column type, so a row may have no
        /// date at all.
        /// </summary>
        [Column("dataCadastro", TypeName = "datetime")]
        public DateTime? DataCadastro { get; set; }
        /// <summary>
        /// Non-nullable int, so the relationship through IdCategoriasPagamentoNavigation is
        /// required. A new object left at 0 is saved with 0 as its key value unless the navigation
        /// is set, in which case EF Core takes the key from the related entity.
        /// </summary>
        [Column("idCategoriasPagamento")]
        public int IdCategoriasPagamento { get; set; }
        /// <summary>
        /// decimal(20, 10) keeps 10 digits before the point and 10 after it. A value such as
        /// 1234.5678 is stored exactly, while anything of 10,000,000,000 or more does not fit the
        /// column. The other money and stock columns declared this way share that range.
        /// </summary>
        [Column("valorCusto", TypeName = "decimal(20, 10)")]
        public decimal ValorCusto { get; set; }
        [Column("valorVenda", TypeName = "decimal(20, 10)")]
        public decimal ValorVenda { get; set; }
        [Column("valorAtacado", TypeName = "decimal(20, 10)")]
        public decimal ValorAtacado { get; set; }
        /// <summary>
        /// Nullable key: a product may have no situation, and IdSituacoesProdutoNavigation is then
        /// null.
        /// </summary>
        [Column("idSituacoesProduto")]
        public int? IdSituacoesProduto { get; set; }
        [Column("idTipoProduto")]
        public int IdTipoProduto { get; set; }
        [Column("estoqueN", TypeName = "decimal(20, 10)")]
        public decimal EstoqueN { get; set; }
        [Column("valorPromocional", TypeName = "decimal(20, 10)")]
        public decimal ValorPromocional { get; set; }
        [Column("idParametrizacaoPreco")]
        public int? IdParametrizacaoPreco { get; set; }
        /// <summary>
        /// Flags like this one are bool?, so the column accepts NULL and code that reads them must
        /// handle null separately from false.
        /// </summary>
        [Column("usaIDU")]
        public bool? UsaIdu { get; set; }
        [Column("idFinalidadeProdutos")]
        public int IdFinalidadeProdutos { get; set; }
        /// <summary>
        /// Required on this string makes the column NOT NULL and makes annotation validation reject
        /// null. StringLength(5) caps the value at five characters in both the model and that
        /// validation.
        /// </summary>
        [Required]
        [Column("codigoSituacaoTributariaECF")]
        [StringLength(5)]
        public string CodigoSituacaoTributariaEcf { get; set; }
        [Column("EXTIPI")]
        [StringLength(3)]
        public string Extipi { get; set; }
        [Column("estoqueMinimo", TypeName = "decimal(20, 10)")]
        public decimal EstoqueMinimo { get; set; }
        [Column("estoqueMaximo", TypeName = "decimal(20, 10)")]
        public decimal EstoqueMaximo { get; set; }
        [Column("estoqueImobilizadoN", TypeName = "decimal(20, 10)")]
        public decimal EstoqueImobilizadoN { get; set; }
        [Column("estoqueUsoConsumoN", TypeName = "decimal(20, 10)")]
        public decimal EstoqueUsoConsumoN { get; set; }
        [Column("vendidoSeparadamente")]
        public bool? VendidoSeparadamente { get; set; }
        [Column("comercializavel")]
        public bool? Comercializavel { get; set; }
        [Column("comissao", TypeName = "decimal(20, 10)")]
        public decimal Comissao { get; set; }
        [Column("garantia")]
        public int Garantia { get; set; }
        [Column("temGarantia")]
        public bool? TemGarantia { get; set; }
        [Column("idComposicaoProdutos")]
        public int? IdComposicaoProdutos { get; set; }
        [Column("valorOutrasDespesas", TypeName = "decimal(20, 10)")]
        public decimal ValorOutrasDespesas { get; set; }
        [Column("valorCustoMedio", TypeName = "decimal(20, 10)")]
        public decimal ValorCustoMedio { get; set; }
        /// <summary>
        /// decimal(5, 2) holds at most three digits before the point and two after it, so a rate of
        /// 18.50 fits while 1000 does not. The other rate and index columns declared this way share
        /// that limit.
        /// </summary>
        [Column("aliquotaPIS", TypeName = "decimal(5, 2)")]
        public decimal AliquotaPis { get; set; }
        [Column("aliquotaCOFINS", TypeName = "decimal(5, 2)")]
        public decimal AliquotaCofins { get; set; }
        /// <summary>
        /// Margins use decimal(10, 2): up to eight integer digits and two decimals, so a value like
        /// 35.125 cannot keep its third decimal place in the column.
        /// </summary>
        [Column("margemVenda", TypeName = "decimal(10, 2)")]
        public decimal MargemVenda { get; set; }
        [Column("margemAtacado", TypeName = "decimal(10, 2)")]
        public decimal MargemAtacado { get; set; }
        [Column("margemPromocao", TypeName = "decimal(10, 2)")]
        public decimal MargemPromocao { get; set; }
        [Column("custoFixo", TypeName = "decimal(5, 2)")]
        public decimal CustoFixo { get; set; }
        [Column("aliquotaPISCOFINS", TypeName = "decimal(5, 2)")]
        public decimal AliquotaPiscofins { get; set; }
        [Column("aliquotaICMSISSQN", TypeName = "decimal(5, 2)")]
        public decimal AliquotaIcmsissqn { get; set; }
        [Column("indicePrecoMinimo", TypeName = "decimal(5, 2)")]
        public decimal IndicePrecoMinimo { get; set; }
        [Column("dataUltAtuCustoMedio", TypeName = "datetime")]
        public DateTime? DataUltAtuCustoMedio { get; set; }
        [Column("dataUltAtuPrecos", TypeName = "datetime")]
        public DateTime? DataUltAtuPrecos { get; set; }
        [Column("dataUltAtuEstImobilizado", TypeName = "datetime")]
        public DateTime? DataUltAtuEstImobilizado { get; set; }
        [Column("dataAtuEstRevenda", TypeName = "datetime")]
        public DateTime? DataAtuEstRevenda { get; set; }
        [Column("dataAtuEstUsoConsumo", TypeName = "datetime")]
        public DateTime? DataAtuEstUsoConsumo { get; set; }
        [Column("dataUltAtuIndice", TypeName = "datetime")]
        public DateTime? DataUltAtuIndice { get; set; }
        [Column("idPessoa")]
        public int? IdPessoa { get; set; }
        [Column("idProdutosBase")]
        public int? IdProdutosBase { get; set; }
        [Column("novidade")]
        public bool? Novidade { get; set; }
        [Column("vitrine")]
        public bool? Vitrine { get; set; }
        [Column("diasFrete")]
        public int DiasFrete { get; set; }
        [Column("estoqueFiscalN", TypeName = "decimal(20, 10)")]
        public decimal EstoqueFiscalN { get; set; }
        [Column("gerarEtiqueta")]
        public bool? GerarEtiqueta { get; set; }
        /// <summary>
        /// Strings without Required, like this one, map to nullable columns; StringLength(200) sets
        /// their maximum length.
        /// </summary>
        [Column("hashMD5")]
        [StringLength(200)]
        public string HashMd5 { get; set; }
        [Column("valorVendaAnterior", TypeName = "decimal(20, 10)")]
        public decimal ValorVendaAnterior { get; set; }
        [Column("valorAtacadoAnterior", TypeName = "decimal(20, 10)")]
        public decimal ValorAtacadoAnterior { get; set; }
        [Column("valorPromocionalAnterior", TypeName = "decimal(20, 10)")]
        public decimal ValorPromocionalAnterior { get; set; }
        [Column("hashValido")]
        public bool? HashValido { get; set; }
        [Column("usaBalanca")]
        public bool? UsaBalanca { get; set; }
        [Column("estoqueReservadoN", TypeName = "decimal(20, 10)")]
        public decimal EstoqueReservadoN { get; set; }
        [Column("usaEstoqueReservado")]
        public bool? UsaEstoqueReservado { get; set; }
        [Column("dataUltUpdate", TypeName = "datetime")]
        public DateTime? DataUltUpdate { get; set; }
        [Column("valorCustoSemIPI", TypeName = "decimal(20, 10)")]
        public decimal ValorCustoSemIpi { get; set; }
        /// <summary>
        /// Unlike most price columns, this one and ValorCustoAtual are nullable, so "no current
        /// value stored" stays distinct from a value of 0.
        /// </summary>
        [Column("valorPrecoAtual", TypeName = "decimal(20, 10)")]
        public decimal? ValorPrecoAtual { get; set; }
        [Column("valorCustoAtual", TypeName = "decimal(20, 10)")]
        public decimal? ValorCustoAtual { get; set; }
        [Column("custoUltNotaEntrada", TypeName = "decimal(20, 10)")]
        public decimal CustoUltNotaEntrada { get; set; }
        [Column("permiteAlterarPreco")]
        public bool? PermiteAlterarPreco { get; set; }
        [Column("naoComprar")]
        public bool? NaoComprar { get; set; }
        [Column("publicaSite")]
        public bool? PublicaSite { get; set; }
        [Column("multiFornecedores")]
        public bool? MultiFornecedores { get; set; }
        [Column("descontoMaximo", TypeName = "decimal(20, 10)")]
        public decimal DescontoMaximo { get; set; }
        [Column("usaComposicaoProdutos")]
        public bool? UsaComposicaoProdutos { get; set; }
        [Column("naoMudarPrecoProd")]
        public bool? NaoMudarPrecoProd { get; set; }
        [Column("padraoComposicao")]
        public int? PadraoComposicao { get; set; }
        [Column("impNaoFiscal")]
        public int? ImpNaoFiscal { get; set; }
        [Column("naoImprimirCupom")]
        public bool? NaoImprimirCupom { get; set; }
        [Column("gerarICMSST")]
        public bool? GerarIcmsst { get; set; }
        [Column("valorFrete", TypeName = "decimal(20, 10)")]
        public decimal ValorFrete { get; set; }
        [Column("codigoProdutoPai")]
        [StringLength(60)]
        public string CodigoProdutoPai { get; set; }
        [Column("impostoIBPT", TypeName = "decimal(20, 10)")]
        public decimal? ImpostoIbpt { get; set; }
        /// <summary>
        /// The three grade keys are plain nullable ints with no navigation or ForeignKey attribute
        /// in this class, so no relationship is declared for them from this side.
        /// </summary>
        [Column("idGradeProdutos")]
        public int? IdGradeProdutos { get; set; }
        [Column("idGradeProdutos2")]
        public int? IdGradeProdutos2 { get; set; }
        [Column("idGradeProdutos3")]
        public int? IdGradeProdutos3 { get; set; }
        [Column("margemVendaPorCento", TypeName = "decimal(10, 2)")]
        public decimal MargemVendaPorCento { get; set; }
        [Column("margemAtacadoPorCento", TypeName = "decimal(10, 2)")]
        public decimal MargemAtacadoPorCento { get; set; }
        [Column("margemPromocaoPorCento", TypeName = "decimal(10, 2)")]
        public decimal MargemPromocaoPorCento { get; set; }
        [Column("valorSeguroOutros", TypeName = "decimal(20, 10)")]
        public decimal ValorSeguroOutros { get; set; }
        [Column("idPlanos")]
        public int? IdPlanos { get; set; }
        [Column("pedirValidade")]
        public bool? PedirValidade { get; set; }
        [Column("comNota")]
        public bool? ComNota { get; set; }
        [Column("precoB", TypeName = "decimal(20, 10)")]
        public decimal PrecoB { get; set; }
        [Column("precoP", TypeName = "decimal(20, 10)")]
        public decimal PrecoP { get; set; }
        [Column("precoM", TypeName = "decimal(20, 10)")]
        public decimal PrecoM { get; set; }
        [Column("precoG", TypeName = "decimal(20, 10)")]
        public decimal PrecoG { get; set; }
        [Column("precoF", TypeName = "decimal(20, 10)")]
        public decimal PrecoF { get; set; }
        [Column("pedirComposicao")]
        public bool? PedirComposicao { get; set; }
        [Column("cest")]
        [StringLength(10)]
        public string Cest { get; set; }
        [Column("infoForn")]
        [StringLength(200)]
        public string InfoForn { get; set; }
        [Column("materiaPrima")]
        public bool? MateriaPrima { get; set; }
        [Column("usarConversaoEntradaSaida")]
        public bool? UsarConversaoEntradaSaida { get; set; }
        [Column("qtdCompra", TypeName = "decimal(20, 10)")]
        public decimal? QtdCompra { get; set; }
        [Column("idCategorias")]
        public int? IdCategorias { get; set; }
        [Column("idDepartamentos")]
        public int? IdDepartamentos { get; set; }
        [Column("idTamanhos")]
        public int? IdTamanhos { get; set; }
        [Column("idCores")]
        public int? IdCores { get; set; }
        [Column("idFabricantes")]
        public int? IdFabricantes { get; set; }
        [Column("naoContabilizarNoAcrescimo")]
        public bool? NaoContabilizarNoAcrescimo { get; set; }
        [Column("valorDescontoRef", TypeName = "decimal(20, 10)")]
        public decimal ValorDescontoRef { get; set; }
        [Column("idMarcas")]
        public int? IdMarcas { get; set; }
        [Column("idModelos")]
        public int? IdModelos { get; set; }
        [Column("precoMini", TypeName = "decimal(20, 10)")]
        public decimal PrecoMini { get; set; }
        [Column("precoGG", TypeName = "decimal(20, 10)")]
        public decimal PrecoGg { get; set; }
        [Column("idDevices")]
        public int? IdDevices { get; set; }
        [Column("dataUltVenda", TypeName = "datetime")]
        public DateTime? DataUltVenda { get; set; }
        [Column("dataUltCompra", TypeName = "datetime")]
        public DateTime? DataUltCompra { get; set; }
        [Column("diasUsaProd")]
        [StringLength(10)]
        public string DiasUsaProd { get; set; }
        [Column("codigoProdutoEstoque")]
        [StringLength(60)]
        public string CodigoProdutoEstoque { get; set; }
        [Column("idGarantiasProd")]
        public int? IdGarantiasProd { get; set; }
        /// <summary>
        /// Optional relationship through IdCategorias. InverseProperty pairs this reference with
        /// the Produtos navigation on Categorias, so EF Core builds one relationship from the two
        /// ends rather than two separate ones.
        /// </summary>
        [ForeignKey("IdCategorias")]
        [InverseProperty("Produtos")]
        public Categorias IdCategoriasNavigation { get; set; }
        /// <summary>
        /// Produtos relates to ComposicaoProdutos twice. This reference follows
        /// IdComposicaoProdutos, while the ComposicaoProdutos collection below pairs with
        /// IdProdutosOrigemNavigation. The InverseProperty attributes tell EF Core which navigation
        /// on the other side belongs to which relationship, which it cannot decide by convention
        /// when two exist between the same types.
        /// </summary>
        [ForeignKey("IdComposicaoProdutos")]
        [InverseProperty("Produtos")]
        public ComposicaoProdutos IdComposicaoProdutosNavigation { get; set; }
        [ForeignKey("IdDepartamentos")]
        [InverseProperty("Produtos")]
        public Departamentos IdDepartamentosNavigation { get; set; }
        /// <summary>
        /// JsonIgnore leaves this Pessoa out of Newtonsoft.Json output; EF Core still loads and
        /// tracks it as usual.
        /// </summary>
        [JsonIgnore]
        [ForeignKey("IdPessoa")]
        [InverseProperty("Produtos")]
        public Pessoa IdPessoaNavigation { get; set; }
        [ForeignKey("IdProdutosBase")]
        [InverseProperty("Produtos")]
        public ProdutosBase IdProdutosBaseNavigation { get; set; }
        /// <summary>
        /// Self-referencing one-to-one link that uses the primary key IdProdutos as its foreign
        /// key, so the related row is the one with the same key value. JsonIgnore on both ends
        /// keeps Newtonsoft.Json from following the pair while serializing.
        /// </summary>
        [JsonIgnore]
        [ForeignKey("IdProdutos")]
        [InverseProperty("InverseIdProdutosNavigation")]
        public Produtos IdProdutosNavigation { get; set; }
        [ForeignKey("IdSituacoesProduto")]
        [InverseProperty("Produtos")]
        public SituacoesProdutos IdSituacoesProdutoNavigation { get; set; }
        /// <summary>
        /// Other end of IdProdutosNavigation; the two InverseProperty attributes name each other,
        /// so EF Core treats them as a single relationship.
        /// </summary>
        [JsonIgnore]
        [InverseProperty("IdProdutosNavigation")]
        public Produtos InverseIdProdutosNavigation { get; set; }
        /// <summary>
        /// The ProdutosEstoque, ProdutosFornecedorIpi, ProdutosIcms, ProdutosIpi and ProdutosIssqn
        /// references each pair with a named navigation on the related type. From this side they
        /// give at most one such record per product, and they stay null unless loaded.
        /// </summary>
        [InverseProperty("IdProdutosEstoqueNavigation")]
        public ProdutosEstoque ProdutosEstoque { get; set; }
        [InverseProperty("IdProdutosFornecedorIpiNavigation")]
        public ProdutosFornecedorIpi ProdutosFornecedorIpi { get; set; }
        [InverseProperty("IdProdutosIcmsNavigation")]
        public ProdutosIcms ProdutosIcms { get; set; }
        [InverseProperty("IdProdutosIpiNavigation")]
        public ProdutosIpi ProdutosIpi { get; set; }
        [InverseProperty("IdProdutosIssqnNavigation")]
        public ProdutosIssqn ProdutosIssqn { get; set; }
        /// <summary>
        /// Components whose IdProdutosOrigemNavigation points at this product; this is the set the
        /// constructor initializes.
        /// </summary>
        [InverseProperty("IdProdutosOrigemNavigation")]
        public ICollection<ComposicaoProdutos> ComposicaoProdutos { get; set; }
        /// <summary>
        /// Required relationship, since its foreign key IdCategoriasPagamento is a non-nullable
        /// int; member order in the class does not affect the EF Core model.
        /// </summary>
        [ForeignKey("IdCategoriasPagamento")]
        [InverseProperty("Produtos")]
        public CategoriaPagamento IdCategoriasPagamentoNavigation { get; set; }
        /// <summary>
        /// Serial records paired through IdProdutosNavigation on ProdutosSeriais. Unlike
        /// ComposicaoProdutos, the constructor does not initialize this collection, so it can be
        /// null on a new object.
        /// </summary>
        [InverseProperty("IdProdutosNavigation")]
        public ICollection<ProdutosSeriais> ProdutosSeriais { get; set; }
        /// <summary>
        /// Required relationship: IdTipoProduto is a non-nullable int, so every product row
        /// references a product type.
        /// </summary>
        [ForeignKey("IdTipoProduto")]
        [InverseProperty("Produtos")]
        public TipoProduto IdTipoProdutoNavigation { get; set; }
    }
}
