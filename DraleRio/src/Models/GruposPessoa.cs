/*
 * Holds a description keyed by IdGruposPessoa, with no navigation properties.
 */
namespace DraleRio.Models
{
    public class GruposPessoa
    {
        public int IdGruposPessoa { get; set; }
        public string Descricao { get; set; }
    }
}
