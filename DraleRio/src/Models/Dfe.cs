/*
 * Holds a Dfe row with document and event fields as strings, dates and nullable numbers, plus
 * nullable keys to Empresas, Nfe and TransmiteNfe.
 */
using System;

namespace DraleRio.Models
{
    public class Dfe
    {
        public int IdDfe { get; set; }
        public string Versao { get; set; }
        public string ChaveAcesso { get; set; }
        /// <summary>
        /// Cnpj and Cpf are stored as long, so leading zeros are lost: a value entered as 0123 is
        /// stored as 123 and must be zero-padded when shown or compared as text.
        /// </summary>
        public long? Cnpj { get; set; }
        public long? Cpf { get; set; }
        public string Nome { get; set; }
        public string Ie { get; set; }
        public DateTime? DataEmissao { get; set; }
        public string TipoNfe { get; set; }
        public decimal? Valor { get; set; }
        public string DigVal { get; set; }
        public DateTime? DataAutorizacao { get; set; }
        public string Protocolo { get; set; }
        public string Situacao { get; set; }
        public string OrgaoEvento { get; set; }
        public string TipoEvento { get; set; }
        public int? SequencialEvento { get; set; }
        public string DescricaoEvento { get; set; }
        public string Origem { get; set; }
        /// <summary>
        /// UltNsu, MaxNsu and Nsu are nullable longs, so unset values read as null rather than
        /// zero.
        /// </summary>
        public long? UltNsu { get; set; }
        public long? MaxNsu { get; set; }
        public long? Nsu { get; set; }
        public int? IdNfe { get; set; }
        public int? IdTransmiteNfe { get; set; }
        public int? IdEmpresa { get; set; }
        public string Email { get; set; }
        public int? OrigemInt { get; set; }

        public Empresas IdEmpresaNavigation { get; set; }
        public Nfe IdNfeNavigation { get; set; }
        public TransmiteNfe IdTransmiteNfeNavigation { get; set; }
    }
}
