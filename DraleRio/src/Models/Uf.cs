/*
 * Row keyed by the string CodigoUf, which Municipios also stores, with three nullable decimals.
 */
namespace DraleRio.Models
{
    public class Uf
    {
        public string CodigoUf { get; set; }
        public string Nome { get; set; }
        public decimal? AliquotaInterna { get; set; }
        public decimal? AliquotaInterestadual { get; set; }
        public decimal? Fcp { get; set; }
    }
}
