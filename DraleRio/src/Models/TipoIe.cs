/*
 * Lookup row of an int IdTipoIe and its Descricao.
 */
namespace DraleRio.Models
{
    public class TipoIe
    {
        public int IdTipoIe { get; set; }
        public string Descricao { get; set; }
    }
}
