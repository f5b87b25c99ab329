/*
 * Type row with a Descricao and the Devolucoes rows of that type, in a set created empty.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class TipoDevolucoes
    {
        public TipoDevolucoes()
        {
            Devolucoes = new HashSet<Devolucoes>();
        }

        public int IdTipoDevolucoes { get; set; }
        public string Descricao { get; set; }

        public ICollection<Devolucoes> Devolucoes { get; set; }
    }
}
