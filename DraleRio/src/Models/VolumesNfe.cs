/*
 * Row that must belong to one Nfe, since IdNfe is a non-null int.
 */
namespace DraleRio.Models
{
    public class VolumesNfe
    {
        public int IdVolumesNfe { get; set; }
        public int IdNfe { get; set; }

        public Nfe IdNfeNavigation { get; set; }
    }
}
