/*
 * Row holding only its key and the DetalhesReducaoZ rows linked to it, in a set created empty.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class RelacaoReducoesZ
    {
        public RelacaoReducoesZ()
        {
            DetalhesReducaoZ = new HashSet<DetalhesReducaoZ>();
        }

        public int IdRelacaoReducoesZ { get; set; }

        public ICollection<DetalhesReducaoZ> DetalhesReducaoZ { get; set; }
    }
}
