/*
 * Upload request with a bucket, a main path, a second path in pathImgMinNuvem, a token, file bytes
 * and a public flag.
 */
namespace DraleRio.MyModels.AmazonS3
{
    public class S3UpdateDado
    {
        public string bucketName { get; set; }
        public string pathNuvem { get; set; }
        public string pathImgMinNuvem { get; set; }
        public string token { get; set; }
        public byte[] arquivo { get; set; }
        public bool publico { get; set; }
    }
}
