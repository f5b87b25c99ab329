/*
 * Five strings with no defaults, id, metodoChama, objeto, token and controlador, so each starts
 * null.
 */
namespace DraleRio.MyModels
{
    public class CacheDado
    {
        public string id { get; set; }
        public string metodoChama { get; set; }
        public string objeto { get; set; }
        public string token { get; set; }
        public string controlador { get; set; }
    }
}
