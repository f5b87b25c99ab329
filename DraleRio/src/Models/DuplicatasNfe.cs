/*
 * Holds a DuplicatasNfe row: number, due and payment dates, value, notes, boleto strings and four
 * bool flags, with nullable keys to Nfe, StatusDuplicata, TipoDuplicata, Veiculos and Devices.
 */
using System;

namespace DraleRio.Models
{
    public class DuplicatasNfe
    {
        public int IdDuplicatasNfe { get; set; }
        public string Numero { get; set; }
        public DateTime? DataVencimento { get; set; }
        public decimal Valor { get; set; }
        public int? IdNfe { get; set; }
        public string Observacao { get; set; }
        /// <summary>
        /// IdStatusDuplicata is a nullable byte, matching the byte key of StatusDuplicata, so
        /// status ids range from 0 to 255.
        /// </summary>
        public byte? IdStatusDuplicata { get; set; }
        public DateTime? DataPagamento { get; set; }
        public string Referencia { get; set; }
        public string LocalPag { get; set; }
        public int? IdTipoDuplicata { get; set; }
        public int? IdVeiculos { get; set; }
        public string Usuario { get; set; }
        public string NumeracaoBoleto { get; set; }
        public string ApenasNumerosBoleto { get; set; }
        public int? IdDevices { get; set; }
        /// <summary>
        /// DespesaFixa, SemClassificacao, Variavel and Fixa are independent bools; nothing here
        /// stops more than one of them being true.
        /// </summary>
        public bool DespesaFixa { get; set; }
        public bool SemClassificacao { get; set; }
        public bool Variavel { get; set; }
        public bool Fixa { get; set; }

        public Devices IdDevicesNavigation { get; set; }
        public Nfe IdNfeNavigation { get; set; }
        public StatusDuplicata IdStatusDuplicataNavigation { get; set; }
        public TipoDuplicata IdTipoDuplicataNavigation { get; set; }
        public Veiculos IdVeiculosNavigation { get; set; }
    }
}
