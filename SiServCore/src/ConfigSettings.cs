/*
 * Holds typed settings that Startup binds from the "Config" section through the options system;
 * TempoDemo, AvisoEspacoPercentual and NomeApp fall back to 15, 10 and "MOVH" when the section
 * leaves them out.
 */
using Microsoft.Extensions.Logging;

namespace SiServCore
{
    public class ConfigSettings {
    public string PathImg { get; set; }
    public int TempoDemo { get; set; } = 15;
    public int AvisoEspacoPercentual { get; set; } = 10;
    public string NomeApp { get; set; } = "MOVH";
        public string BaseToken { get; set; }
        public string StringConexaoPadrao { get; set; }
        public string PathScriptBase { get; set; }
        public string PathSaveBase { get; set; }
        public string NomeBancoBase { get; set; }
    public bool TokenPath { get; set; }
    public string ChaveFirebaseAdm { get; set; }
    public string ChaveFirebaseCli { get; set; }
  }
}
