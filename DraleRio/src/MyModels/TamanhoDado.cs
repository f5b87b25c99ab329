/*
 * Two ints, altura and largura, both zero by default.
 */
namespace DraleRio.MyModels
{
    public class TamanhoDado
    {
        public int altura { get; set; }
        public int largura { get; set; }
    }
}
