/*
 * Holds one sale receipt with its start date, discount, surcharge and net total, its links to
 * client, device, return, destination, item situation and seller, and the DevolucoesProdutos,
 * DuplicatasRecebimento, ItensCupomFiscal and PagamentosCupomFiscal rows that refer to it.
 */
using System;
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class CupomFiscalVenda
    {
        public CupomFiscalVenda()
        {
            // All four collections start empty, so a new receipt can gain items and payments
            // before it is saved.
            DevolucoesProdutos = new HashSet<DevolucoesProdutos>();
            DuplicatasRecebimento = new HashSet<DuplicatasRecebimento>();
            ItensCupomFiscal = new HashSet<ItensCupomFiscal>();
            PagamentosCupomFiscal = new HashSet<PagamentosCupomFiscal>();
        }

        public int IdCupomFiscalVenda { get; set; }
        public DateTime DataInicioEmissao { get; set; }
        public decimal Desconto { get; set; }
        public decimal Acrescimo { get; set; }
        public decimal ValorTotalLiquido { get; set; }
        /// <summary>
        /// The client, Coo, Ecf, seller and other links are nullable, so a receipt may have none of
        /// them and the matching navigation then stays null.
        /// </summary>
        public int? IdClientes { get; set; }
        public int? Coo { get; set; }
        public int? IdEcf { get; set; }
        public int? IdVendedor { get; set; }
        /// <summary>
        /// A plain int, so every receipt must point to an item situation.
        /// </summary>
        public int IdSituacoesItens { get; set; }
        public string NomeReferenciaPreVenda { get; set; }
        public string ObsVenda { get; set; }
        public string ChaveNfe { get; set; }
        public int? IdMaloteCuponsFiscais { get; set; }
        public int? IdDestinoNfe { get; set; }
        public int? IdDevolucoes { get; set; }
        public int? IdDevices { get; set; }

        public Pessoa IdClientesNavigation { get; set; }
        public DestinoNfe IdDestinoNfeNavigation { get; set; }
        public Devices IdDevicesNavigation { get; set; }
        public Devolucoes IdDevolucoesNavigation { get; set; }
        public SituacoesItens IdSituacoesItensNavigation { get; set; }
        /// <summary>
        /// The seller is a Funcionarios row, while the client in IdClientesNavigation is a Pessoa.
        /// </summary>
        public Funcionarios IdVendedorNavigation { get; set; }
        public ICollection<DevolucoesProdutos> DevolucoesProdutos { get; set; }
        public ICollection<DuplicatasRecebimento> DuplicatasRecebimento { get; set; }
        public ICollection<ItensCupomFiscal> ItensCupomFiscal { get; set; }
        public ICollection<PagamentosCupomFiscal> PagamentosCupomFiscal { get; set; }
    }
}
