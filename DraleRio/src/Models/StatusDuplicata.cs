/*
 * Status row with a byte key, so ids range from 0 to 255. It lists the DuplicatasNfe and
 * DuplicatasRecebimento rows that carry it, both in sets created empty.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class StatusDuplicata
    {
        public StatusDuplicata()
        {
            DuplicatasNfe = new HashSet<DuplicatasNfe>();
            DuplicatasRecebimento = new HashSet<DuplicatasRecebimento>();
        }

        public byte IdStatusDuplicata { get; set; }

        public ICollection<DuplicatasNfe> DuplicatasNfe { get; set; }
        public ICollection<DuplicatasRecebimento> DuplicatasRecebimento { get; set; }
    }
}
