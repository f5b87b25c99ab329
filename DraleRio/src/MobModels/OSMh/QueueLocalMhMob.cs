/*
 * Holds one queue entry, mostly as plain properties. The only logic is in the ok setter, which
 * also writes img, so the order in which ok and img are assigned matters.
 */
using System;

namespace DraleRio.MobModels.OSMh
{
    public class QueueLocalMhMob
    {
        public int id { get; set; }
        public string nome { get; set; }
        public string path { get; set; }
        public string fileName { get; set; }
        public string tipo { get; set; }

        string _img;
        public string img { get => _img; set => _img = value; }
        public string legenda { get; set; }
        public DateTime dataAdd { get; set; }

        bool _invisivel;
        public bool invisivel { get => _invisivel; set => _invisivel = value; }
        bool _padrao;
        public bool padrao { get => _padrao; set => _padrao = value; }

        int? _idAnalista;
        public int? idAnalista { get => _idAnalista; set => _idAnalista = value; }
        string _analista;
        public string analista { get => _analista; set => _analista = value; }
        public bool capt { get; set; }

        bool _ok;
        /// <summary>
        /// Setting ok to true replaces img with the fixed file name, while setting it to false
        /// leaves img as it was. Example: set img to a preview name, then set ok = true, and img
        /// now holds uploadok.png; if img is assigned after ok, the preview name wins.
        /// </summary>
        public bool ok
        {
            get => _ok;
            set
            {
                _ok = value;
                if (_ok)
                {
                    img = "uploadok.png";
                }
            }
        }
        /// <summary>
        /// erro is independent of ok; nothing here clears one when the other is set, so both can be
        /// true at once.
        /// </summary>
        bool _erro;
        public bool erro { get => _erro; set => _erro = value; }
        string _iduOS;
        public string iduOS { get => _iduOS; set => _iduOS = value; }

        string _obs;
        public string obs { get => _obs; set => _obs = value; }
        public string idu { get; set; }
        public string iduSolu { get; set; }
        public bool web { get; set; }
        public string tokenInfo { get; set; }
        public byte[] arqByte { get; set; }
        public string nomePasta { get; set; }
    }
}
