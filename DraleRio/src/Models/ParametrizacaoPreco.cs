/*
 * Lookup row of an int IdParametrizacaoPreco and its Descricao.
 */
namespace DraleRio.Models
{
    public class ParametrizacaoPreco
    {
        public int IdParametrizacaoPreco { get; set; }
        public string Descricao { get; set; }
    }
}
