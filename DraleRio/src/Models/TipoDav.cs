/*
 * Type row with only its key and the Dav rows of that type.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class TipoDav
    {
        public TipoDav()
        {
            Dav = new HashSet<Dav>();
        }

        public int IdTipoDav { get; set; }

        public ICollection<Dav> Dav { get; set; }
    }
}
