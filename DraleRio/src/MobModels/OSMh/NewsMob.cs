/*
 * Holds one entry with a date range, text fields and optional attachments, mixing auto-properties
 * with properties over explicit backing fields. The backing-field properties add no checks or side
 * effects, so they behave like auto-properties. Their initializers only restate the default false
 * or null.
 */
using System;

namespace DraleRio.MobModels.OSMh
{
    public class NewsMob
    {
        public int id { get; set; }
        public string idu { get; set; }
        public DateTime? dataInicio { get; set; }
        public DateTime? dataFim { get; set; }
        public string pathFile { get; set; }
        public string descricao { get; set; }
        public string emp { get; set; }
        public string grupo1 { get; set; }
        public string grupo2 { get; set; }
        public string grupo3 { get; set; }
        string _qrCode;
        public string qrCode { get => _qrCode; set => _qrCode = value; }
        bool _padrao = false;
        public bool padrao { get => _padrao; set => _padrao = value; }
        bool _invisivel = false;
        public bool invisivel { get => _invisivel; set => _invisivel = value; }
        /// <summary>
        /// foto and pdf hold raw bytes while pathFoto and pathPdf hold strings; each pair is stored
        /// separately and nothing here requires either half to be set.
        /// </summary>
        byte[] _foto = null;
        public byte[] foto { get => _foto; set => _foto = value; }
        string _pathFoto = null;
        public string pathFoto { get => _pathFoto; set => _pathFoto = value; }
        byte[] _pdf = null;
        public byte[] pdf { get => _pdf; set => _pdf = value; }
        string _pathPdf = null;
        public string pathPdf { get => _pathPdf; set => _pathPdf = value; }
        public string tokenInfo { get; set; }
    }
}
