/*
 * Small transfer shape with an id, an int type code and string content.
 */
namespace DraleRio.MyModels
{
    public class AcaoDado
    {
        public int id { get; set; }
        public int tipo { get; set; }
        public string conteudo { get; set; }
    }
}
