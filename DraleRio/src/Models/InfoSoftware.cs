/*
 * Holds the DenominacaoEmpresa text under its key IdInfoSoftware.
 */
namespace DraleRio.Models
{
    public class InfoSoftware
    {
        public int IdInfoSoftware { get; set; }
        public string DenominacaoEmpresa { get; set; }
    }
}
