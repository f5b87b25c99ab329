/*
 * Message row with an optional DataInicio; Pessoa here is plain text, not a link.
 */
using System;

namespace DraleRio.Models
{
    public class MensagemHome
    {
        public int IdMensagemHome { get; set; }
        public string Mensagem { get; set; }
        public DateTime? DataInicio { get; set; }
        public string Pessoa { get; set; }
    }
}
