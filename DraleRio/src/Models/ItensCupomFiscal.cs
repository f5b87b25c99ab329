/*
 * Holds one item line of a receipt: the receipt, product and item situation are required ints,
 * while the device link may be null.
 */
namespace DraleRio.Models
{
    public class ItensCupomFiscal
    {
        public int IdItensCupomFiscal { get; set; }
        public int IdCupomFiscalVenda { get; set; }
        public int IdProdutos { get; set; }
        public int IdSituacoesItens { get; set; }
        public int? IdDevices { get; set; }

        public CupomFiscalVenda IdCupomFiscalVendaNavigation { get; set; }
        public Devices IdDevicesNavigation { get; set; }
    }
}
