/*
 * Startup reply with server time, an optional critical update time, a blocked flag, and a message
 * and colour string.
 */
using System;

namespace DraleRio.MyModels
{
    public class InicializacaoDado
    {
        public int id { get; set; }
        public DateTime dataHoraServidor { get; set; }
        public DateTime? atualizacaoCritica { get; set; }
        public bool bloqueado { get; set; }
        public string mensagemBloqueio { get; set; }
        public string corMensagemBloqueio { get; set; }
    }
}
