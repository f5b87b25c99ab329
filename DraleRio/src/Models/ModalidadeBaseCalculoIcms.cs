/*
 * Lookup row holding only its int code, CodigoModalidadeBaseCalculoIcms, and nothing else.
 */
namespace DraleRio.Models
{
    public class ModalidadeBaseCalculoIcms
    {
        public int CodigoModalidadeBaseCalculoIcms { get; set; }
    }
}
