/*
 * Row tied to a required CupomFiscalVenda; IdFormaPagamento is a plain int without navigation.
 */
namespace DraleRio.Models
{
    public class PagamentosCupomFiscal
    {
        public int IdPagamentosCupomFiscal { get; set; }
        public int IdCupomFiscalVenda { get; set; }
        public int IdFormaPagamento { get; set; }

        public CupomFiscalVenda IdCupomFiscalVendaNavigation { get; set; }
    }
}
