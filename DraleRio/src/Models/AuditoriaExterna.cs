/*
 * Settings for one external audit target, with parallel production and test values for store id,
 * name, web service and last used code, plus an inactive flag, a type code and an optional start
 * date.
 */
using System;
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class AuditoriaExterna
    {
        public AuditoriaExterna()
        {
            // Starts empty, so the collection is never null on a new instance.
            TransmiteAuditoriaExterna = new HashSet<TransmiteAuditoriaExterna>();
        }

        public int IdAuditoriaExterna { get; set; }
        public string Nome { get; set; }
        public string IdLoja { get; set; }
        public byte[] NomeLoja { get; set; }
        public string WebService { get; set; }
        public string IdLojaTeste { get; set; }
        public string NomeLojaTeste { get; set; }
        public string WebServiceTeste { get; set; }
        /// <summary>
        /// Both last-used codes are nullable, so an unset value stays null rather than zero.
        /// </summary>
        public int? UltCodigoUsado { get; set; }
        public int? UltCodigoUsadoTeste { get; set; }
        public bool Inativa { get; set; }
        public int TipoAuditor { get; set; }
        public DateTime? DataInicio { get; set; }

        public ICollection<TransmiteAuditoriaExterna> TransmiteAuditoriaExterna { get; set; }
    }
}
