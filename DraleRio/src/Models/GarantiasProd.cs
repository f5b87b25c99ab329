/*
 * Holds only its key, IdGarantiasProd, with no other fields or links.
 */
namespace DraleRio.Models
{
    public class GarantiasProd
    {
        public int IdGarantiasProd { get; set; }
    }
}
