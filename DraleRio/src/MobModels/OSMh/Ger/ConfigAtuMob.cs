/*
 * Groups one set of settings as public properties with no logic: bool switches, plan fields, text
 * strings and numeric limits. Only take, tamanhoImg, qualidade, tamanhoImgMin and qualidadeMin
 * start non-zero, so a fresh instance has usable values for those even when nothing else is set.
 */
using System;

namespace DraleRio.MobModels.OSMh.Ger
{
    public class ConfigAtuMob
    {

        public int id { get; set; }
        public bool notifica3d { get; set; }
        public bool notificaEspecifica { get; set; }
        public bool notificaOrca { get; set; }
        public bool notificaMat { get; set; }
        public bool notificaObra { get; set; }
        public bool notificaPort { get; set; }
        public bool notificaMais { get; set; }
        public int idPlano { get; set; }
        public string codPlano { get; set; }
        public DateTime? dataPlano { get; set; }
        public int diasSemPlano { get; set; }
        public string cor1 { get; set; }
        public string cor2 { get; set; }
        public string msg1 { get; set; }
        public string msg2 { get; set; }
        public string msg3 { get; set; }
        public string msg4 { get; set; }


        /// <summary>
        /// Initializers run at construction, so these values survive when a source leaves them out;
        /// tempoCheckServer has none and starts at 0.
        /// </summary>
        public int take { get; set; } = 50;
        public int tempoCheckServer { get; set; }
        public int tamanhoImg { get; set; } = 1024;
        public int qualidade { get; set; } = 85;
        public int tamanhoImgMin { get; set; } = 200;
        public int qualidadeMin { get; set; } = 75;

        public bool usarBucket { get; set; }
        public string endBucket { get; set; }
        /// <summary>
        /// The explicit false only restates the bool default; enderecoAlt starts null.
        /// </summary>
        public bool usarEnderecoAlt { get; set; } = false;
        public string enderecoAlt { get; set; }
    }
}
