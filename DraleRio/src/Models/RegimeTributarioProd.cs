/*
 * Lookup row of an int CodigoRegimeTributarioProd and its Descricao.
 */
namespace DraleRio.Models
{
    public class RegimeTributarioProd
    {
        public int CodigoRegimeTributarioProd { get; set; }
        public string Descricao { get; set; }
    }
}
