/*
 * Keys this entity by CodigoCfop and lists the NaturezaOperacaoNfe rows that use it, starting
 * empty.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class Cfop
    {
        public Cfop()
        {
            NaturezaOperacaoNfe = new HashSet<NaturezaOperacaoNfe>();
        }

        public int CodigoCfop { get; set; }

        public ICollection<NaturezaOperacaoNfe> NaturezaOperacaoNfe { get; set; }
    }
}
