/*
 * Image payload holding raw bytes and a file name, with width, height and quality as ints.
 */
namespace DraleRio.MyModels.AmazonS3
{
    public class ImgDado
    {
        public byte[] arquivo { get; set; }
        public string nomeArquivo { get; set; }
        public int largura { get; set; }
        public int altura { get; set; }
        public int qualidade { get; set; }
    }
}
