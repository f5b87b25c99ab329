/*
 * Shared product definition holding codes, description, units, NCM, decimal-place settings and the
 * supplier link. One or more Produtos rows hang from it through Produtos.IdProdutosBase. It also
 * owns one ProdutosInfo with catalog details and any number of ProdutosVideos. The constructor
 * fills only the two collections.
 */
using System;
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class ProdutosBase
    {
        public ProdutosBase()
        {
            Produtos = new HashSet<Produtos>();
            ProdutosVideos = new HashSet<ProdutosVideos>();
        }

        public int IdProdutosBase { get; set; }
        public string Descricao { get; set; }
        public string Codigo { get; set; }
        public string Iat { get; set; }
        public string CodigoNcm { get; set; }
        public string CodigoUnidade { get; set; }
        public string CodigoEan { get; set; }
        public string Ippt { get; set; }
        /// <summary>
        /// Non-nullable counts of decimal places, defaulting to 0 when unset.
        /// </summary>
        public int CasasDecimaisValor { get; set; }
        public int CasasDecimaisQuantidade { get; set; }
        /// <summary>
        /// Pairs with IdFornecedoresNavigation and Fornecedores.ProdutosBase; null means no
        /// supplier object.
        /// </summary>
        public int? IdFornecedores { get; set; }
        public string DescricaoFornecedor { get; set; }
        public string CodigoFornecedor { get; set; }
        public string CodigoEantributado { get; set; }
        public string CodigoUnidadeTributada { get; set; }
        public string HashMd5 { get; set; }
        public bool? HashValido { get; set; }
        public string UnidadeEstoque { get; set; }
        public decimal QuantidadeUnidadeEstoque { get; set; }
        public DateTime? DataUltUpdate { get; set; }
        public decimal QuantidadeUnidadeEntrada { get; set; }
        public int TipoQuantidadeUnidade { get; set; }
        public decimal? QtdFracaoComposicao { get; set; }
        public decimal? QtdMultiComposicao { get; set; }
        public decimal? ValorCustoComposicao { get; set; }
        public int? IdPontoVenda { get; set; }
        public string CodigoRef { get; set; }

        /// <summary>
        /// Two links to UnidadeMedida for two roles: CodigoUnidadeNavigation through CodigoUnidade
        /// and UnidadeEstoqueNavigation through UnidadeEstoque.
        /// </summary>
        public UnidadeMedida CodigoUnidadeNavigation { get; set; }
        public Fornecedores IdFornecedoresNavigation { get; set; }
        public UnidadeMedida UnidadeEstoqueNavigation { get; set; }
        /// <summary>
        /// Its IdProdutosInfoNavigation points back to this ProdutosBase, not to a Produtos row.
        /// </summary>
        public ProdutosInfo ProdutosInfo { get; set; }
        public ICollection<Produtos> Produtos { get; set; }
        public ICollection<ProdutosVideos> ProdutosVideos { get; set; }
        public Ncm CodigoNcmNavigation { get; set; }
    }
}
