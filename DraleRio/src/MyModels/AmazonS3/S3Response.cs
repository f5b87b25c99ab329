/*
 * Result shape that pairs an HTTP status code and message with two long sizes and optional file
 * bytes.
 */
using System;
using System.Net;

namespace DraleRio.MyModels.AmazonS3
{
    public class S3Response
    {
        public HttpStatusCode Status { get; set; }
        public String Message { get; set; }
        public long tamanho { get; set; }
        public long tamanhoMinhatura { get; set; }
        public byte[] arquivo { get; set; }
    }
}
