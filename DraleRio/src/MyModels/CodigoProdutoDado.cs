/*
 * Wraps a single long code, so values beyond int range still fit.
 */
namespace DraleRio.MyModels
{
    public class CodigoProdutoDado
    {
        public long codigo { get; set; }
    }
}
