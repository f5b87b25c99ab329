/*
 * Sellable product record holding prices, margins, stock quantities, tax rates, flags and dates
 * for one item, tied to a shared ProdutosBase row. Nullable Id fields pair with navigation objects
 * for category, department, person, status and device. Non-nullable ones back the payment category
 * and type links. Five tax or stock records hang off it one-to-one, each pointing back through its
 * own navigation. The constructor fills only the four collections, so every single reference
 * starts null. Many Id fields, such as IdMarcas or IdCores, are bare numbers with no object here.
 */
using System;
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class Produtos
    {
        /// <summary>
        /// Empty sets for returns, return serials, change history and serials, so items can be
        /// added at once; a set ignores an item equal to one it already holds.
        /// </summary>
        public Produtos()
        {
            DevolucoesProdutos = new HashSet<DevolucoesProdutos>();
            DevolucoesProdutosSeriais = new HashSet<DevolucoesProdutosSeriais>();
            ProdutosHistMudanca = new HashSet<ProdutosHistMudanca>();
            ProdutosSeriais = new HashSet<ProdutosSeriais>();
        }

        public int IdProdutos { get; set; }
        public string DescricaoAlternativa { get; set; }
        public DateTime? DataCadastro { get; set; }
        /// <summary>
        /// Non-nullable, like IdTipoProduto and IdFinalidadeProdutos, so an unset value is 0 rather
        /// than null. IdCategoriasPagamento and IdTipoProduto back IdCategoriasPagamentoNavigation
        /// and IdTipoProdutoNavigation.
        /// </summary>
        public int IdCategoriasPagamento { get; set; }
        public decimal ValorCusto { get; set; }
        public decimal ValorVenda { get; set; }
        public decimal ValorAtacado { get; set; }
        public int? IdSituacoesProduto { get; set; }
        public int IdTipoProduto { get; set; }
        /// <summary>
        /// Quantities ending in N are plain decimals here; nothing in this class keeps them in step
        /// with the ProdutosEstoque record.
        /// </summary>
        public decimal EstoqueN { get; set; }
        public decimal ValorPromocional { get; set; }
        public int? IdParametrizacaoPreco { get; set; }
        /// <summary>
        /// Every bool? field in this class has a third state: null is distinct from false, so read
        /// them with == true or GetValueOrDefault.
        /// </summary>
        public bool? UsaIdu { get; set; }
        public int IdFinalidadeProdutos { get; set; }
        public string CodigoSituacaoTributariaEcf { get; set; }
        public string Extipi { get; set; }
        public decimal EstoqueMinimo { get; set; }
        public decimal EstoqueMaximo { get; set; }
        public decimal EstoqueImobilizadoN { get; set; }
        public decimal EstoqueUsoConsumoN { get; set; }
        public bool? VendidoSeparadamente { get; set; }
        public bool? Comercializavel { get; set; }
        public decimal Comissao { get; set; }
        /// <summary>
        /// Garantia is a non-nullable int, while TemGarantia is a separate nullable flag; neither
        /// is derived from the other here.
        /// </summary>
        public int Garantia { get; set; }
        public bool? TemGarantia { get; set; }
        public int? IdComposicaoProdutos { get; set; }
        public decimal ValorOutrasDespesas { get; set; }
        public decimal ValorCustoMedio { get; set; }
        public decimal AliquotaPis { get; set; }
        public decimal AliquotaCofins { get; set; }
        /// <summary>
        /// Each margin exists twice, as MargemX here and MargemXPorCento further down. They are
        /// independent stored values, and setting one does not update the other.
        /// </summary>
        public decimal MargemVenda { get; set; }
        public decimal MargemAtacado { get; set; }
        public decimal MargemPromocao { get; set; }
        public decimal CustoFixo { get; set; }
        public decimal AliquotaPiscofins { get; set; }
        public decimal AliquotaIcmsissqn { get; set; }
        public decimal IndicePrecoMinimo { get; set; }
        public DateTime? DataUltAtuCustoMedio { get; set; }
        public DateTime? DataUltAtuPrecos { get; set; }
        public DateTime? DataUltAtuEstImobilizado { get; set; }
        public DateTime? DataAtuEstRevenda { get; set; }
        public DateTime? DataAtuEstUsoConsumo { get; set; }
        public DateTime? DataUltAtuIndice { get; set; }
        /// <summary>
        /// IdPessoa pairs with IdPessoaNavigation and Pessoa.Produtos; IdProdutosBase pairs with
        /// IdProdutosBaseNavigation and ProdutosBase.Produtos.
        /// </summary>
        public int? IdPessoa { get; set; }
        public int? IdProdutosBase { get; set; }
        public bool? Novidade { get; set; }
        public bool? Vitrine { get; set; }
        public int DiasFrete { get; set; }
        public decimal EstoqueFiscalN { get; set; }
        public bool? GerarEtiqueta { get; set; }
        /// <summary>
        /// Stored hash text, with HashValido as its flag; no hashing happens in this class.
        /// </summary>
        public string HashMd5 { get; set; }
        /// <summary>
        /// Previous prices sit beside the current ValorVenda, ValorAtacado and ValorPromocional;
        /// nothing here copies the old value in when a price changes.
        /// </summary>
        public decimal ValorVendaAnterior { get; set; }
        public decimal ValorAtacadoAnterior { get; set; }
        public decimal ValorPromocionalAnterior { get; set; }
        public bool? HashValido { get; set; }
        public bool? UsaBalanca { get; set; }
        public decimal EstoqueReservadoN { get; set; }
        public bool? UsaEstoqueReservado { get; set; }
        public DateTime? DataUltUpdate { get; set; }
        public decimal ValorCustoSemIpi { get; set; }
        /// <summary>
        /// Nullable, unlike ValorVenda and ValorCusto, so null here is distinct from a zero price.
        /// </summary>
        public decimal? ValorPrecoAtual { get; set; }
        public decimal? ValorCustoAtual { get; set; }
        public decimal CustoUltNotaEntrada { get; set; }
        public bool? PermiteAlterarPreco { get; set; }
        public bool? NaoComprar { get; set; }
        public bool? PublicaSite { get; set; }
        public bool? MultiFornecedores { get; set; }
        public decimal DescontoMaximo { get; set; }
        public bool? UsaComposicaoProdutos { get; set; }
        public bool? NaoMudarPrecoProd { get; set; }
        public int? PadraoComposicao { get; set; }
        public int? ImpNaoFiscal { get; set; }
        public bool? NaoImprimirCupom { get; set; }
        public bool? GerarIcmsst { get; set; }
        public decimal ValorFrete { get; set; }
        /// <summary>
        /// A string code, separate from the one-to-one IdProdutosNavigation link below.
        /// </summary>
        public string CodigoProdutoPai { get; set; }
        public decimal? ImpostoIbpt { get; set; }
        /// <summary>
        /// Three grade ids, all bare numbers with no navigation in this class.
        /// </summary>
        public int? IdGradeProdutos { get; set; }
        public int? IdGradeProdutos2 { get; set; }
        public int? IdGradeProdutos3 { get; set; }
        public decimal MargemVendaPorCento { get; set; }
        public decimal MargemAtacadoPorCento { get; set; }
        public decimal MargemPromocaoPorCento { get; set; }
        public decimal ValorSeguroOutros { get; set; }
        public int? IdPlanos { get; set; }
        public bool? PedirValidade { get; set; }
        public bool? ComNota { get; set; }
        /// <summary>
        /// PrecoB to PrecoF are independent decimals that default to 0, as are PrecoMini and
        /// PrecoGg below.
        /// </summary>
        public decimal PrecoB { get; set; }
        public decimal PrecoP { get; set; }
        public decimal PrecoM { get; set; }
        public decimal PrecoG { get; set; }
        public decimal PrecoF { get; set; }
        public bool? PedirComposicao { get; set; }
        public string Cest { get; set; }
        public string InfoForn { get; set; }
        public bool? MateriaPrima { get; set; }
        public bool? UsarConversaoEntradaSaida { get; set; }
        public decimal? QtdCompra { get; set; }
        /// <summary>
        /// IdCategorias and IdDepartamentos pair with IdCategoriasNavigation and
        /// IdDepartamentosNavigation, and with Categorias.Produtos and Departamentos.Produtos.
        /// IdTamanhos, IdCores, IdFabricantes, IdMarcas and IdModelos have no object here.
        /// </summary>
        public int? IdCategorias { get; set; }
        public int? IdDepartamentos { get; set; }
        public int? IdTamanhos { get; set; }
        public int? IdCores { get; set; }
        public int? IdFabricantes { get; set; }
        public bool? NaoContabilizarNoAcrescimo { get; set; }
        public decimal ValorDescontoRef { get; set; }
        public int? IdMarcas { get; set; }
        public int? IdModelos { get; set; }
        public decimal PrecoMini { get; set; }
        public decimal PrecoGg { get; set; }
        public int? IdDevices { get; set; }
        public DateTime? DataUltVenda { get; set; }
        public DateTime? DataUltCompra { get; set; }
        public string DiasUsaProd { get; set; }
        public string CodigoProdutoEstoque { get; set; }
        public int? IdGarantiasProd { get; set; }

        public Categorias IdCategoriasNavigation { get; set; }
        public Departamentos IdDepartamentosNavigation { get; set; }
        public Pessoa IdPessoaNavigation { get; set; }
        public ProdutosBase IdProdutosBaseNavigation { get; set; }
        /// <summary>
        /// IdProdutosNavigation and InverseIdProdutosNavigation are the two ends of a one-to-one
        /// link from Produtos to Produtos.
        /// </summary>
        public Produtos IdProdutosNavigation { get; set; }
        /// <summary>
        /// Status reached through IdSituacoesProduto; SituacoesProdutos hides its side of this link
        /// from JSON.
        /// </summary>
        public SituacoesProdutos IdSituacoesProdutoNavigation { get; set; }
        public Produtos InverseIdProdutosNavigation { get; set; }
        /// <summary>
        /// One-to-one satellite records, each holding a navigation back to this product; the two
        /// IPI records share one field layout.
        /// </summary>
        public ProdutosEstoque ProdutosEstoque { get; set; }
        public ProdutosFornecedorIpi ProdutosFornecedorIpi { get; set; }
        public ProdutosIcms ProdutosIcms { get; set; }
        public ProdutosIpi ProdutosIpi { get; set; }
        public ProdutosIssqn ProdutosIssqn { get; set; }
        public CategoriaPagamento IdCategoriasPagamentoNavigation { get; set; }
        public ComposicaoProdutos IdComposicaoProdutosNavigation { get; set; }
        public Devices IdDevicesNavigation { get; set; }
        public TipoProduto IdTipoProdutoNavigation { get; set; }
        public ICollection<DevolucoesProdutos> DevolucoesProdutos { get; set; }
        public ICollection<DevolucoesProdutosSeriais> DevolucoesProdutosSeriais { get; set; }
        public ICollection<ProdutosHistMudanca> ProdutosHistMudanca { get; set; }
        public ICollection<ProdutosSeriais> ProdutosSeriais { get; set; }
    }
}
