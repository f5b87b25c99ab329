/*
 * Holds a description keyed by IdImpNaoFiscais, with no links.
 */
namespace DraleRio.Models
{
    public class ImpNaoFiscais
    {
        public int IdImpNaoFiscais { get; set; }
        public string Descricao { get; set; }
    }
}
