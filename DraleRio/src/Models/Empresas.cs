/*
 * Holds per-company product search settings and links the company to its Pessoa and to its Dfe
 * rows.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class Empresas
    {
        public Empresas()
        {
            Dfe = new HashSet<Dfe>();
        }

        public int IdEmpresa { get; set; }
        public bool NaoAtualizarProdBusca { get; set; }
        /// <summary>
        /// BuscaProdAdm and BuscaProdPdv are plain ints, zero when unset.
        /// </summary>
        public int BuscaProdAdm { get; set; }
        public int BuscaProdPdv { get; set; }
        public bool ExbiriFornBuscaProd { get; set; }

        public Pessoa IdEmpresaNavigation { get; set; }
        public ICollection<Dfe> Dfe { get; set; }
    }
}
