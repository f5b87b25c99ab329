namespace DraleRio.Models
{
    public class GruposPessoa
    {
        public int IdGruposPessoa { get; set; }
    }
}
