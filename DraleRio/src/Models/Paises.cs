/*
 * Row keyed by the string CodigoPais, which keeps leading zeros, with the Pessoa rows linked to
 * it.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class Paises
    {
        public Paises()
        {
            Pessoa = new HashSet<Pessoa>();
        }

        public string CodigoPais { get; set; }
        public string Nome { get; set; }

        public ICollection<Pessoa> Pessoa { get; set; }
    }
}
