/*
 * Row optionally tied to an Nfe. It owns ArquivosXml and Dfe sets, which Nfe also lists, and the
 * constructor creates both empty.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class TransmiteNfe
    {
        public TransmiteNfe()
        {
            ArquivosXml = new HashSet<ArquivosXml>();
            Dfe = new HashSet<Dfe>();
        }

        public int IdTransmiteNfe { get; set; }
        public int? IdNfe { get; set; }

        public Nfe IdNfeNavigation { get; set; }
        public ICollection<ArquivosXml> ArquivosXml { get; set; }
        public ICollection<Dfe> Dfe { get; set; }
    }
}
