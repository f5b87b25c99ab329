/*
 * Holds one named EsquemasCores entry whose colour and font values are plain strings; nothing here
 * checks their format, so any text is accepted.
 */
namespace BrameTia.GerModels
{
    public class EsquemasCores
    {
        public int IdEsquemasCores { get; set; }
        public string Nome { get; set; }
        public string Cor { get; set; }
        public string CorFonte { get; set; }
        public string CorFundo { get; set; }
        public string NomeFonte { get; set; }
        public string CorFonteMenu { get; set; }
        public string CorFundoMenu { get; set; }
        public string CorSite { get; set; }
    }
}
