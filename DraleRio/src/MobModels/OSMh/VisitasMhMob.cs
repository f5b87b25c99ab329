/*
 * Holds one entry tied to a record by idOS and iduOS. dataVisita is non-nullable, so it reads as
 * DateTime.MinValue when unset.
 */
using System;

namespace DraleRio.MobModels.OSMh
{
    public class VisitasMhMob
    {
        public int idOS { get; set; }
        public string iduOS { get; set; }
        public int id { get; set; }
        public string idu { get; set; }
        public DateTime dataVisita { get; set; }
        public string descricao { get; set; }
        public string analista { get; set; }
        public int idAnalista { get; set; }
        public string img { get; set; }
    }
}
