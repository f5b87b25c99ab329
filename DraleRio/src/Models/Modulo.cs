/*
 * Row whose Bloqueado flag comes with MensagemBloqueio and CorMensagemBloqueio texts;
 * AtualizacaoCritica may be null.
 */
using System;

namespace DraleRio.Models
{
    public class Modulo
    {
        public int IdModulo { get; set; }
        public DateTime? AtualizacaoCritica { get; set; }
        public bool Bloqueado { get; set; }
        public string MensagemBloqueio { get; set; }
        public string CorMensagemBloqueio { get; set; }
    }
}
