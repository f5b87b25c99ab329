/*
 * Lookup row holding only its int CodigoRegimeTributario.
 */
namespace DraleRio.Models
{
    public class RegimeTributario
    {
        public int CodigoRegimeTributario { get; set; }
    }
}
