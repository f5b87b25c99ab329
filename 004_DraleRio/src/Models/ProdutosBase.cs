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
        public int? IdFornecedores { get; set; }
        public string DescricaoFornecedor { get; set; }
        public string CodigoFornecedor { get; set; }
        public string CodigoEantributado { get; set; }
        public string CodigoUnidadeTributada { get; set; }
        public string UnidadeEstoque { get; set; }
        public decimal QuantidadeUnidadeEstoque { get; set; }
        public DateTime? DataUltUpdate { get; set; }
        public decimal QuantidadeUnidadeEntrada { get; set; }
        public int TipoQuantidadeUnidade { get; set; }
        public int? IdPontoVenda { get; set; }

        public Ncm CodigoNcmNavigation { get; set; }
        public UnidadeMedida CodigoUnidadeNavigation { get; set; }
        public Fornecedores IdFornecedoresNavigation { get; set; }
        public ProdutosInfo ProdutosInfo { get; set; }
        public ICollection<Produtos> Produtos { get; set; }
        public ICollection<ProdutosVideos> ProdutosVideos { get; set; }
    }
}
