/*
 * Holds three string properties with no logic; each starts null.
 */
namespace DraleRio.MobModels.OSMh
{
    public class MunicipioMob
    {
        public string codigoMunicipio { get; set; }
        public string codigoUF { get; set; }
        public string nome { get; set; }
    }
}
