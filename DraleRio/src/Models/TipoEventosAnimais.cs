/*
 * Lookup row of an int IdTipoEventosAnimais and its Descricao.
 */
namespace DraleRio.Models
{
    public class TipoEventosAnimais
    {
        public int IdTipoEventosAnimais { get; set; }
        public string Descricao { get; set; }
    }
}
