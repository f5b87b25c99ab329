/*
 * Row tied to a required Ecf and an optional AcessoCuponsAju. It owns ArquivosPontoVenda rows in a
 * set that the constructor creates empty.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class PontoVenda
    {
        public PontoVenda()
        {
            ArquivosPontoVenda = new HashSet<ArquivosPontoVenda>();
        }

        public int IdPontoVenda { get; set; }
        public int IdEcf { get; set; }
        public int? IdAcessoCuponsAju { get; set; }

        public AcessoCuponsAju IdAcessoCuponsAjuNavigation { get; set; }
        public Ecf IdEcfNavigation { get; set; }
        public ICollection<ArquivosPontoVenda> ArquivosPontoVenda { get; set; }
    }
}
