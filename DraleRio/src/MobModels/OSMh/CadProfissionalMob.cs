using System;

namespace DraleRio.MobModels.OSMh
{
    /// <summary>
    /// Sign-up data of a new professional.
    /// </summary>
    public class CadProfissionalMob
    {
        public string nome { get; set; }
        public string ddd { get; set; }
        public string telefone { get; set; }
        public string email { get; set; }
        public string senhaAcesso { get; set; }
        public string codMun { get; set; }
    }
}
