/*
 * Holds one profile record as auto-properties with no logic. dataCad is a nullable DateTimeOffset,
 * unlike the DateTime dates in the other types, so it keeps its UTC offset alongside the time.
 */
using System;

namespace DraleRio.MobModels.OSMh
{
    public class ProfMhMob
    {
        public int idProfissionais { get; set; }
        public DateTimeOffset? dataCad { get; set; }
        public string nome { get; set; }
        public string telefone { get; set; }
        public string email { get; set; }
        public string token { get; set; }
        public string senhaAcesso { get; set; }
        public bool bloqueado { get; set; }
        public string motivoBloqueio { get; set; }
        public string stringConexaoBanco { get; set; }
        public string corFonte { get; set; }
        public string corFundo { get; set; }
        public string nomeFonte { get; set; }
        public string biografia { get; set; }
        public string instagram { get; set; }
        public string facebook { get; set; }
        public string telefone1 { get; set; }
        public string telefone2 { get; set; }
        /// <summary>
        /// idPessoa is nullable, so a record can exist without that link, while idProfissionais is
        /// a plain int that reads as 0 when unset.
        /// </summary>
        public int? idPessoa { get; set; }
        public string corFonteMenu { get; set; }
        public string corFundoMenu { get; set; }

        public string logradouro { get; set; }
        public string complemento { get; set; }
        public string numero { get; set; }
        public string bairro { get; set; }
        public string cep { get; set; }
        public string cidade { get; set; }
        public string codigoMun { get; set; }

        /// <summary>
        /// img and imgPerfil are separate byte arrays, and comLogo is a separate bool that nothing
        /// here sets from whether img is filled.
        /// </summary>
        public byte [] img { get; set; }
        public byte[] imgPerfil { get; set; }

        public bool comLogo { get; set; }
        public string codId { get; set; }
    }
}
