/*
 * Pairs a description with a connection string kept in StringConexao.
 */
namespace DraleRio.Models
{
    public class EmpresaSinc
    {
        public int IdEmpresaSinc { get; set; }
        public string Descricao { get; set; }
        public string StringConexao { get; set; }
    }
}
