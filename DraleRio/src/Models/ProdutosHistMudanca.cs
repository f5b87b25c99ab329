/*
 * Row recording values tied to a product at a DataMudanca: texts, Manual and CustosValores flags,
 * prices, margins, costs, three stock groups, and the ids of a related document. Only IdProdutos
 * and IdDevolucoes come with navigations; the other ids are plain values. Every number here is
 * nullable, so an absent value is null rather than 0.
 */
using System;

namespace DraleRio.Models
{
    public class ProdutosHistMudanca
    {
        public int IdProdutosHistMudanca { get; set; }
        public int? IdProdutos { get; set; }
        public DateTime? DataMudanca { get; set; }
        public string Descricao { get; set; }
        public string DescricaoProduto { get; set; }
        public bool Manual { get; set; }
        public bool CustosValores { get; set; }
        public decimal? ValorVenda { get; set; }
        public decimal? ValorAtacado { get; set; }
        public decimal? ValorPromocional { get; set; }
        public decimal? MargemVenda { get; set; }
        public decimal? MargemAtacado { get; set; }
        public decimal? MargemPromocao { get; set; }
        public decimal? Custo { get; set; }
        public decimal? CustoSemIpi { get; set; }
        public decimal? OutrasDespesas { get; set; }
        public decimal? AliquotaIpi { get; set; }
        /// <summary>
        /// EstoqueAntes, EstoqueQuant and Estoque form one group, repeated for EstoqueReservado and
        /// EstoqueFiscal. Nothing in this class computes one of them from the others.
        /// </summary>
        public decimal? EstoqueAntes { get; set; }
        public decimal? EstoqueQuant { get; set; }
        public decimal? Estoque { get; set; }
        public decimal? EstoqueReservadoAntes { get; set; }
        public decimal? EstoqueReservadoQuant { get; set; }
        public decimal? EstoqueReservado { get; set; }
        public decimal? EstoqueFiscalAntes { get; set; }
        public decimal? EstoqueFiscalQuant { get; set; }
        public decimal? EstoqueFiscal { get; set; }
        public string ChaveNfe { get; set; }
        public int? IdCupomFiscal { get; set; }
        public int? IdEntradaSaida { get; set; }
        /// <summary>
        /// Each Idu string sits beside the int id with the same stem; IdCupomFiscal,
        /// IdTransferencias and IdBalancos have no such string.
        /// </summary>
        public string IduEntradaSaida { get; set; }
        public int? IdDevolucoes { get; set; }
        public string IduDevolucoes { get; set; }
        public int? IdOrdemServico { get; set; }
        public string IduOrdemServico { get; set; }
        public int? IdOrdemServicoGenerica { get; set; }
        public string IduOrdemServicoGenerica { get; set; }
        public int? IdTransferencias { get; set; }
        public int? IdBalancos { get; set; }

        public Devolucoes IdDevolucoesNavigation { get; set; }
        public Produtos IdProdutosNavigation { get; set; }
    }
}
