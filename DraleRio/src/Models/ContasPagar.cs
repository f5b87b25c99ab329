/*
 * Holds a payable entry and the files attached to it, kept in a set that starts empty.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class ContasPagar
    {
        public ContasPagar()
        {
            ArquivoContasPagar = new HashSet<ArquivoContasPagar>();
        }

        public int IdContasPagar { get; set; }

        public ICollection<ArquivoContasPagar> ArquivoContasPagar { get; set; }
    }
}
