using System;

namespace BraroRel.UtilModels
{
    /// <summary>
    /// File of an order listed for download: its stored path and its kind.
    /// </summary>
    public class ArqInfoDado
    {
        public string path { get; set; }
        public string tipo { get; set; }
    }
}
