/*
 * Lookup row of an int IdOrigemIcms and its Descricao.
 */
namespace DraleRio.Models
{
    public class OrigemIcms
    {
        public int IdOrigemIcms { get; set; }
        public string Descricao { get; set; }
    }
}
