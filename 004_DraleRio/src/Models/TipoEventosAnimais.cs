namespace DraleRio.Models
{
    public class TipoEventosAnimais
    {
        public int IdTipoEventosAnimais { get; set; }
    }
}
