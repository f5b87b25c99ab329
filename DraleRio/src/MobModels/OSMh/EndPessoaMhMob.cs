using System;

namespace DraleRio.MobModels.OSMh
{
    /// <summary>
    /// Address of a person or of an order site.
    /// </summary>
    public class EndPessoaMhMob
    {
        public int idPessoa { get; set; }
        public string cep { get; set; }
        public string endereco { get; set; }
        public string numero { get; set; }
        public string complemento { get; set; }
        public string bairro { get; set; }
        public string codigoMun { get; set; }
        public string cidade { get; set; }
    }
}
