/*
 * Copy request naming a source bucket and path and a destination bucket and path, with a token and
 * a public flag.
 */
namespace DraleRio.MyModels.AmazonS3
{
    public class S3CopyDado
    {
        public string bucketOrigem { get; set; }
        public string caminhoOrigem { get; set; }
        public string bucketDestino { get; set; }
        public string caminhoDestino { get; set; }
        public string token { get; set; }
        public bool publico { get; set; }
    }
}
