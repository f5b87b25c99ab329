/*
 * Stores one EmailsEnviados record: Tipo, Assunto, Mensagem, Para and De as strings plus an
 * optional DataEnvio, with no links to other records.
 */
using System;

namespace BrameTia.GerModels
{
    public class EmailsEnviados
    {
        public int IdEmailsEnviados { get; set; }
        public string Tipo { get; set; }
        public string Assunto { get; set; }
        public string Mensagem { get; set; }
        public string Para { get; set; }
        public string De { get; set; }
        public DateTime? DataEnvio { get; set; }
    }
}
