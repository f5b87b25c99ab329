using System;

namespace DraleRio.Models
{
    public class ProdutosIcms
    {
        public int IdProdutosIcms { get; set; }
        public string CodigoSituacaoTributariaIcms { get; set; }
        public int IdOrigemIcms { get; set; }
        public decimal? CalculoCredito { get; set; }
        public int? CodigoModalidadeBaseCalculoIcms { get; set; }
        public decimal? ReducaoBaseCalculo { get; set; }
        public decimal? Aliquota { get; set; }
        public int? CodigoModalidadeBaseCalculoIcmsst { get; set; }
        public decimal? ReducaoBaseCalculoSt { get; set; }
        public decimal? MargemValorAdicIcmsst { get; set; }
        public decimal? AliquotaSt { get; set; }
        public decimal? AliquotaAplicadaCalcCred { get; set; }
        public int? CodigoMotivoDesoneracao { get; set; }
        public decimal? BaseCalculoOperacaoPropria { get; set; }
        public string CodigoUf { get; set; }
        public string Descricao { get; set; }
        public string Obs { get; set; }
        public int? CodigoRegimeTributarioProd { get; set; }
        public DateTime? DataUltUpdate { get; set; }
        public decimal? ValorUnitarioSt { get; set; }

        public SituacaoTributariaIcms CodigoSituacaoTributariaIcmsNavigation { get; set; }
        public Produtos IdProdutosIcmsNavigation { get; set; }
    }
}
