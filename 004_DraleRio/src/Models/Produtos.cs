using System;
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class Produtos
    {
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
        public int IdCategoriasPagamento { get; set; }
        public decimal ValorCusto { get; set; }
        public decimal ValorVenda { get; set; }
        public decimal ValorAtacado { get; set; }
        public int? IdSituacoesProduto { get; set; }
        public int IdTipoProduto { get; set; }
        public decimal EstoqueN { get; set; }
        public decimal ValorPromocional { get; set; }
        public bool? UsaIdu { get; set; }
        public string CodigoSituacaoTributariaEcf { get; set; }
        public decimal Comissao { get; set; }
        public int Garantia { get; set; }
        public int? IdComposicaoProdutos { get; set; }
        public decimal ValorOutrasDespesas { get; set; }
        public decimal AliquotaPis { get; set; }
        public decimal AliquotaCofins { get; set; }
        public decimal MargemVenda { get; set; }
        public decimal MargemAtacado { get; set; }
        public decimal MargemPromocao { get; set; }
        public int? IdProdutosBase { get; set; }
        public decimal EstoqueFiscalN { get; set; }
        public decimal ValorVendaAnterior { get; set; }
        public decimal ValorAtacadoAnterior { get; set; }
        public decimal ValorPromocionalAnterior { get; set; }
        public DateTime? DataUltUpdate { get; set; }
        public decimal ValorCustoSemIpi { get; set; }
        public decimal? ValorCustoAtual { get; set; }
        public decimal CustoUltNotaEntrada { get; set; }
        public bool? PermiteAlterarPreco { get; set; }
        public bool? NaoComprar { get; set; }
        public bool? PublicaSite { get; set; }
        public bool? MultiFornecedores { get; set; }
        public decimal DescontoMaximo { get; set; }
        public bool? NaoMudarPrecoProd { get; set; }
        public int? PadraoComposicao { get; set; }
        public int? ImpNaoFiscal { get; set; }
        public bool? NaoImprimirCupom { get; set; }
        public decimal ValorFrete { get; set; }
        public string CodigoProdutoPai { get; set; }
        public decimal? ImpostoIbpt { get; set; }
        public decimal ValorSeguroOutros { get; set; }
        public int? IdCategorias { get; set; }
        public int? IdDepartamentos { get; set; }
        public int? IdDevices { get; set; }

        public Categorias IdCategoriasNavigation { get; set; }
        public CategoriaPagamento IdCategoriasPagamentoNavigation { get; set; }
        public ComposicaoProdutos IdComposicaoProdutosNavigation { get; set; }
        public Departamentos IdDepartamentosNavigation { get; set; }
        public Devices IdDevicesNavigation { get; set; }
        public ProdutosBase IdProdutosBaseNavigation { get; set; }
        public SituacoesProdutos IdSituacoesProdutoNavigation { get; set; }
        public TipoProduto IdTipoProdutoNavigation { get; set; }
        public ProdutosEstoque ProdutosEstoque { get; set; }
        public ProdutosFornecedorIpi ProdutosFornecedorIpi { get; set; }
        public ProdutosIcms ProdutosIcms { get; set; }
        public ProdutosIpi ProdutosIpi { get; set; }
        public ProdutosIssqn ProdutosIssqn { get; set; }
        public ICollection<DevolucoesProdutos> DevolucoesProdutos { get; set; }
        public ICollection<DevolucoesProdutosSeriais> DevolucoesProdutosSeriais { get; set; }
        public ICollection<ProdutosHistMudanca> ProdutosHistMudanca { get; set; }
        public ICollection<ProdutosSeriais> ProdutosSeriais { get; set; }
    }
}
