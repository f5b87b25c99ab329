/*
 * Holds a DicasHome row with two color strings, a title and message with int font sizes, and image
 * bytes stored in the row itself.
 */
namespace DraleRio.Models
{
    public class DicasHome
    {
        public int IdDicasHome { get; set; }
        public string CorFonte { get; set; }
        public string CorFundo { get; set; }
        public string Mensagem { get; set; }
        public byte[] Imagem { get; set; }
        public string Titulo { get; set; }
        public int TituloFonte { get; set; }
        public int MensagemFonte { get; set; }
    }
}
