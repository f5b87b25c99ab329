/*
 * Holds TotalizadorParcial, a nullable Crz and a nullable ValorAcumulado; IdRelacaoReducoesZ is
 * non-nullable, so each detail needs its RelacaoReducoesZ header.
 */
namespace DraleRio.Models
{
    public class DetalhesReducaoZ
    {
        public int IdDetalhesReducaoZ { get; set; }
        public int? Crz { get; set; }
        public string TotalizadorParcial { get; set; }
        public decimal? ValorAcumulado { get; set; }
        public int IdRelacaoReducoesZ { get; set; }

        public RelacaoReducoesZ IdRelacaoReducoesZNavigation { get; set; }
    }
}
