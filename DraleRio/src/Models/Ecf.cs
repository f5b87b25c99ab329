/*
 * Holds a Ecf with its description and the Dav, DespesasVeiculos, Devolucoes,
 * DocumentosEmitidosEcf and PontoVenda rows that refer to it.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class Ecf
    {
        public Ecf()
        {
            // Every set starts empty, so none of the five collections is null on a new object.
            Dav = new HashSet<Dav>();
            DespesasVeiculos = new HashSet<DespesasVeiculos>();
            Devolucoes = new HashSet<Devolucoes>();
            DocumentosEmitidosEcf = new HashSet<DocumentosEmitidosEcf>();
            PontoVenda = new HashSet<PontoVenda>();
        }

        public int IdEcf { get; set; }
        public string Descricao { get; set; }

        public ICollection<Dav> Dav { get; set; }
        public ICollection<DespesasVeiculos> DespesasVeiculos { get; set; }
        public ICollection<Devolucoes> Devolucoes { get; set; }
        public ICollection<DocumentosEmitidosEcf> DocumentosEmitidosEcf { get; set; }
        public ICollection<PontoVenda> PontoVenda { get; set; }
    }
}
