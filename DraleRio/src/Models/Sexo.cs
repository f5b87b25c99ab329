/*
 * Lookup row keyed by CodigoSexo, the code that PessoaFisica stores without navigation.
 */
namespace DraleRio.Models
{
    public class Sexo
    {
        public int CodigoSexo { get; set; }
        public string Descricao { get; set; }
    }
}
