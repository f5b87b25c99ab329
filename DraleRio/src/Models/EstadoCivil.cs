/*
 * Maps a CodigoEstadoCivil code to its description text.
 */
namespace DraleRio.Models
{
    public class EstadoCivil
    {
        public int CodigoEstadoCivil { get; set; }
        public string Descricao { get; set; }
    }
}
