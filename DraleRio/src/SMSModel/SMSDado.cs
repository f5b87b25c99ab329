/*
 * Two transfer shapes: Dados with a single id, and SMSDado with a destination number, message text
 * and two bool flags.
 */
namespace DraleRio.SMSModel
{
    public class Dados
    {
        public int id { get; set; }
    }
    public class SMSDado
    {
        public string numero_destino { get; set; }
        public string mensagem { get; set; }
        public bool resposta_usuario { get; set; }
        public bool multi_sms { get; set; }
    }
}
