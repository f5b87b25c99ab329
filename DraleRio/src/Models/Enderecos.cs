/*
 * Holds a described address of the Pessoa given by IdPessoa; Ativo may be null.
 */
namespace DraleRio.Models
{
    public class Enderecos
    {
        public int IdEnderecos { get; set; }
        public int IdPessoa { get; set; }
        public string Descricao { get; set; }
        public bool? Ativo { get; set; }
    }
}
