/*
 * Lookup row holding only its int code, CodigoMotivoDesoneracao, and no other field.
 */
namespace DraleRio.Models
{
    public class MotivoDesoneracaoIcms
    {
        public int CodigoMotivoDesoneracao { get; set; }
    }
}
