/*
 * Type row with only its key, listing DuplicatasNfe and DuplicatasRecebimento rows as
 * StatusDuplicata does, but keyed by int instead of byte.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class TipoDuplicata
    {
        public TipoDuplicata()
        {
            DuplicatasNfe = new HashSet<DuplicatasNfe>();
            DuplicatasRecebimento = new HashSet<DuplicatasRecebimento>();
        }

        public int IdTipoDuplicata { get; set; }

        public ICollection<DuplicatasNfe> DuplicatasNfe { get; set; }
        public ICollection<DuplicatasRecebimento> DuplicatasRecebimento { get; set; }
    }
}
