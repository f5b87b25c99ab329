/*
 * Data holder keyed by an int that carries credential and endpoint strings and owns a collection
 * of PontoVenda entries.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class AcessoCuponsAju
    {
        public AcessoCuponsAju()
        {
            // The collection starts empty rather than null, so callers can add to it or enumerate
            // it at once.
            PontoVenda = new HashSet<PontoVenda>();
        }

        public int IdAcessoCuponsAju { get; set; }
        public string Usuario { get; set; }
        public string Senha { get; set; }
        public string EnderecoApi { get; set; }
        public int IdGlobal { get; set; }
        public string EnderecoFidelizaAju { get; set; }

        public ICollection<PontoVenda> PontoVenda { get; set; }
    }
}
