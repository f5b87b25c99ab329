/*
 * Lookup row with a Descricao and the Pessoa rows linked to it, in a set created empty.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class Situacao
    {
        public Situacao()
        {
            Pessoa = new HashSet<Pessoa>();
        }

        public int IdSituacao { get; set; }
        public string Descricao { get; set; }

        public ICollection<Pessoa> Pessoa { get; set; }
    }
}
