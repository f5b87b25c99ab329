/*
 * Plain data holder with two string properties, token and stringConexaoBanco.
 */
namespace BravaRen
{
    public class TokenDado
    {
        public string token { get; set; }
        public string stringConexaoBanco { get; set; }
    }
}
