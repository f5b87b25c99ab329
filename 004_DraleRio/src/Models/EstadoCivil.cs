namespace DraleRio.Models
{
    public class EstadoCivil
    {
        public int CodigoEstadoCivil { get; set; }
    }
}
