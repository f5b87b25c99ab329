/*
 * Holds one image entry as auto-properties with no logic. min and foto are separate byte arrays,
 * so filling one leaves the other null, and pathFisico and pathArq are independent strings.
 * idAnalista is nullable, while idImg and idOS are plain ints that read as 0 when unset.
 */
using System;

namespace DraleRio.MobModels.OSMh
{
    public class OSMhImgMob
    {
        public int idOS { get; set; }
        public string iduOS { get; set; }

        public byte[] min { get; set; }
        public byte[] foto { get; set; }
        public string descricao { get; set; }
        public string obs { get; set; }
        public DateTime? dataFoto { get; set; }
        public string pathFisico { get; set; }
        public string pathArq { get; set; }
        public bool sel { get; set; }
        public int idImg { get; set; }
        public bool invisivel { get; set; }
        public bool padrao { get; set; }

        public string iduSolu { get; set; }
        public int? idAnalista { get; set; }
        public string analista { get; set; }
        public string info { get; set; }

        public string nomePasta { get; set; }
    }
}
