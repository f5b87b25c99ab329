/*
 * Lookup row of an int IdSetores and its Descricao.
 */
namespace DraleRio.Models
{
    public class Setores
    {
        public int IdSetores { get; set; }
        public string Descricao { get; set; }
    }
}
