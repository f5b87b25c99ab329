/*
 * Row keyed by the string CodigoMunicipio, which keeps leading zeros. It holds CodigoUf and the
 * set of Pessoa rows linked to it.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class Municipios
    {
        public Municipios()
        {
            Pessoa = new HashSet<Pessoa>();
        }

        public string CodigoMunicipio { get; set; }
        public string Nome { get; set; }
        public string CodigoUf { get; set; }

        public ICollection<Pessoa> Pessoa { get; set; }
    }
}
