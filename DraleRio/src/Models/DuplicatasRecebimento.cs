/*
 * Holds a DuplicatasRecebimento row: dates, value, Juros, Total and TotalPago, notes and boleto
 * strings. It has required keys to Pessoa and StatusDuplicata, and optional keys to
 * CupomFiscalVenda, OrdemServico, OrdemServicoGenerica, TipoDuplicata, MaloteMovimentos and
 * Devices.
 */
using System;

namespace DraleRio.Models
{
    public class DuplicatasRecebimento
    {
        public int IdDuplicatasRecebimento { get; set; }
        public DateTime? DataPagamento { get; set; }
        public string Numero { get; set; }
        public DateTime? DataVencimento { get; set; }
        public decimal Valor { get; set; }
        public string Observacao { get; set; }
        /// <summary>
        /// This is a non-nullable byte, so every row needs a status. A new object starts at 0,
        /// which must exist in StatusDuplicata for the mapped relationship to hold.
        /// </summary>
        public byte IdStatusDuplicata { get; set; }
        public int IdPessoa { get; set; }
        public int? IdCupomFiscalVenda { get; set; }
        public int IntegraContaPessoa { get; set; }
        public string Referencia { get; set; }
        public bool CreditadoAoCriar { get; set; }
        public decimal? TotalNota { get; set; }
        public string NumeroNota { get; set; }
        public int? IdOrdemServico { get; set; }
        public int? IdOrdemServicoGenerica { get; set; }
        public int? IdTipoDuplicata { get; set; }
        public decimal Juros { get; set; }
        public decimal Total { get; set; }
        public string Usuario { get; set; }
        public decimal TotalPago { get; set; }
        /// <summary>
        /// PagParcial, like CreditadoAoCriar, is a non-nullable bool that is false on a new object.
        /// </summary>
        public bool PagParcial { get; set; }
        public int? IdMaloteMovimentos { get; set; }
        /// <summary>
        /// MaloteMovimentosEnvolvidos is a plain string beside the mapped IdMaloteMovimentos key,
        /// so only IdMaloteMovimentos is tied to MaloteMovimentos by the model.
        /// </summary>
        public string MaloteMovimentosEnvolvidos { get; set; }
        public string Idu { get; set; }
        public string NumeracaoBoleto { get; set; }
        public string ApenasNumerosBoleto { get; set; }
        public int? IdDevices { get; set; }

        public CupomFiscalVenda IdCupomFiscalVendaNavigation { get; set; }
        public Devices IdDevicesNavigation { get; set; }
        public MaloteMovimentos IdMaloteMovimentosNavigation { get; set; }
        public OrdemServicoGenerica IdOrdemServicoGenericaNavigation { get; set; }
        public OrdemServico IdOrdemServicoNavigation { get; set; }
        public Pessoa IdPessoaNavigation { get; set; }
        public StatusDuplicata IdStatusDuplicataNavigation { get; set; }
        public TipoDuplicata IdTipoDuplicataNavigation { get; set; }
    }
}
