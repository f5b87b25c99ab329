/*
 * Holds a lookup row with an id and description. CupomFiscalVenda, NaturezaOperacaoNfe and Nfe
 * rows refer to it through IdDestinoNfe, and the three collections start empty so they are never
 * null on a new object.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class DestinoNfe
    {
        public DestinoNfe()
        {
            CupomFiscalVenda = new HashSet<CupomFiscalVenda>();
            NaturezaOperacaoNfe = new HashSet<NaturezaOperacaoNfe>();
            Nfe = new HashSet<Nfe>();
        }

        public int IdDestinoNfe { get; set; }
        public string Descricao { get; set; }

        public ICollection<CupomFiscalVenda> CupomFiscalVenda { get; set; }
        public ICollection<NaturezaOperacaoNfe> NaturezaOperacaoNfe { get; set; }
        public ICollection<Nfe> Nfe { get; set; }
    }
}
