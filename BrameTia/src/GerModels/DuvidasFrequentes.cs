/*
 * Holds one DuvidasFrequentes entry with Titulo and Descricao text and three flags, Inativa, Adm
 * and Cliente, with no links to other records.
 */
namespace BrameTia.GerModels
{
    public class DuvidasFrequentes
    {
        public int IdDuvidasFrequentes { get; set; }
        public string Titulo { get; set; }
        public string Descricao { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public bool Inativa { get; set; }
        public bool Adm { get; set; }
        public bool Cliente { get; set; }
    }
}
