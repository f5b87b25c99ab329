/*
 * Address lookup result that exposes three ints and seven strings, each through a public property
 * over a private backing field.
 */
namespace DraleRio.MyModels
{
    public class Cep
    {
        /// <summary>
        /// These fields add nothing over auto-properties, since each getter returns its field and
        /// each setter assigns it with no checks.
        /// </summary>
        private int resposta;
        private int resultado;
        /// <summary>
        /// An int drops leading zeros, so a code written 01001000 is held as 1001000.
        /// </summary>
        private int num_cep;
        private string estado;
        private string uf;
        private string cidade;
        private string codigoMunicipio;
        private string bairro;
        private string tipo_logradouro;
        private string logradouro;
        public int Resposta { get => resposta; set => resposta = value; }
        public int Resultado { get => resultado; set => resultado = value; }
        public int Num_cep { get => num_cep; set => num_cep = value; }
        public string Estado { get => estado; set => estado = value; }
        public string Uf { get => uf; set => uf = value; }
        public string Cidade { get => cidade; set => cidade = value; }
        public string CodigoMunicipio { get => codigoMunicipio; set => codigoMunicipio = value; }
        public string Bairro { get => bairro; set => bairro = value; }
        public string Tipo_logradouro { get => tipo_logradouro; set => tipo_logradouro = value; }
        public string Logradouro { get => logradouro; set => logradouro = value; }
    }
}
