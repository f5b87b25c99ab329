/*
 * ICMS tax settings for one product, reached through Produtos.ProdutosIcms and pointing back
 * through IdProdutosIcmsNavigation. Its tax situation is chosen by the string code
 * CodigoSituacaoTributariaIcms, which links to the SituacaoTributariaIcms row keyed by that code.
 */
using System;

namespace DraleRio.Models
{
    public class ProdutosIcms
    {
        public int IdProdutosIcms { get; set; }
        public string CodigoSituacaoTributariaIcms { get; set; }
        /// <summary>
        /// Non-nullable, so an unset origin reads as 0; most rates below are nullable, where null
        /// is distinct from zero.
        /// </summary>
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
        /// <summary>
        /// Nullable here, though the matching field on SituacaoTributariaIcms is a plain int.
        /// </summary>
        public int? CodigoRegimeTributarioProd { get; set; }
        public DateTime? DataUltUpdate { get; set; }
        public decimal? ValorUnitarioSt { get; set; }
        public decimal? AliuqotaNfentrada { get; set; }
        public decimal? DiferencialAliquota { get; set; }
        public bool? IncluirDiferencialIcms { get; set; }
        public SituacaoTributariaIcms CodigoSituacaoTributariaIcmsNavigation { get; set; }
        public Produtos IdProdutosIcmsNavigation { get; set; }
    }
}
