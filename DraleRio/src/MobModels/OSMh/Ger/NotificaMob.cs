/*
 * Holds three strings and two independent bool flags, both false until set, with no logic.
 */
namespace DraleRio.MobModels.OSMh.Ger
{
    public class NotificaMob
    {
        public string cidades { get; set; }
        public string titulo { get; set; }
        public string mensagem { get; set; }
        public bool prof { get; set; }
        public bool cli { get; set; }
    }
}
