/*
 * Holds a required dataContrato and prazo, three optional date and int pairs, and address strings,
 * as auto-properties with no logic.
 */
using System;

namespace DraleRio.MobModels.OSMh
{
    public class OSMhInfoMob
    {
        public int idOS { get; set; }
        public DateTime dataContrato { get; set; }
        public int prazo { get; set; }
        public string emp { get; set; }
        public string tipo { get; set; }
        public string formaPag { get; set; }

        /// <summary>
        /// Each pair is nullable on both sides and nothing computes a date from its int, so a date
        /// can be set with its int left null, or the reverse.
        /// </summary>
        public DateTime? dataConceito { get; set; }
        public int? prazoConceito { get; set; }
        public DateTime? dataBasico { get; set; }
        public int? prazoBasico { get; set; }
        public DateTime? dataExec { get; set; }
        public int? prazoExec { get; set; }

        public string logradouro { get; set; }
        public string complemento { get; set; }
        public string numero { get; set; }
        public string bairro { get; set; }
        public string cep { get; set; }
        public string cidade { get; set; }
        public string estado { get; set; }


        public int visitas { get; set; }
        public string detalhesOcorrencia { get; set; }
    }
}
