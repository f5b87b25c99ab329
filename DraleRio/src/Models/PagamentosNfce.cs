/*
 * Row tied to one Nfe through a required, non-nullable IdNfe.
 */
namespace DraleRio.Models
{
    public class PagamentosNfce
    {
        public int IdPagamentosNfce { get; set; }
        public int IdNfe { get; set; }

        public Nfe IdNfeNavigation { get; set; }
    }
}
