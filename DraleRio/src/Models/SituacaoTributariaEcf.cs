/*
 * Lookup row keyed by a string code, with its Descricao.
 */
namespace DraleRio.Models
{
    public class SituacaoTributariaEcf
    {
        public string CodigoSituacaoTributariaEcf { get; set; }
        public string Descricao { get; set; }
    }
}
