/*
 * Holds a DocumentosEmitidosEcf row tied to a required Ecf, with int counters Coo, Gnf, Grg and
 * Cdc, a nullable Ccf, a Denominacao string, the DataFinalEmissao date and an Idu string.
 */
using System;

namespace DraleRio.Models
{
    public class DocumentosEmitidosEcf
    {
        public int IdDocumentosEmitidosEcf { get; set; }
        public int IdEcf { get; set; }
        public int Coo { get; set; }
        public int Gnf { get; set; }
        public int Grg { get; set; }
        public int Cdc { get; set; }
        public string Denominacao { get; set; }
        public DateTime DataFinalEmissao { get; set; }
        public string Idu { get; set; }
        public int? Ccf { get; set; }

        public Ecf IdEcfNavigation { get; set; }
    }
}
