/*
 * Lookup row of an int id with Descricao and Info texts.
 */
namespace DraleRio.Models
{
    public class SituacaoTributariaIpi
    {
        public int IdSituacaoTributariaIpi { get; set; }
        public string Descricao { get; set; }
        public string Info { get; set; }
    }
}
