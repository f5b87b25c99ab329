/*
 * Download request naming a bucket and cloud path, plus a token.
 */
namespace DraleRio.MyModels.AmazonS3
{
    public class S3DownloadDado
    {
        public string bucketName { get; set; }
        public string pathNuvem { get; set; }
        public string token { get; set; }
    }
}
