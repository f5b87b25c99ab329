/*
 * Moves files in and out of the S3 bucket named by ObjMem.bucketS3, choosing one of two routes on
 * every call from ObjMem.endBucketApi. When that setting is the literal "local", uploads, copies
 * and deletes go straight through the IAmazonS3 client passed in, and downloads fetch a plain URL.
 * Otherwise the setting is the base address of an HTTP service, and each operation posts a JSON
 * body to one of its "Awss3/..." routes. Video uploads always use the HTTP route, on
 * ObjMem.endVideoBucketApi. Every method is synchronous: it blocks on the async call and lets any
 * exception reach the caller.
 */
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.S3.Transfer;
using Newtonsoft.Json;
using DraleRio.MyModels.AmazonS3;
using JalneVik.Config;
using System;
using System.Net.Http;
using System.Text;

namespace JalneVik.Helpers
{
    public class BucketS3Util
    {
        /// <summary>
        /// Stores arq under key pathNuvem and returns its size in bytes. In local mode that is the
        /// length of the file written to disk, which equals arq.Length; otherwise it is the tamanho
        /// the service reports.
        /// </summary>
        public static long UploadFile(string pathNuvem, byte[] arq, IAmazonS3 S3cli)
        {
            try
            {
                if (ObjMem.endBucketApi == "local")
                {
                    TransferUtility fileTransferUtility;
                    string arqWsl;
                    string extensao;
                    TransferUtilityUploadRequest fileTransferUtilityRequest;

                    fileTransferUtility = new TransferUtility(S3cli);
                    // The upload request reads from FilePath, so the bytes are first written to a
                    // file under ObjMem.pathImg. The name is a new GUID plus the extension of
                    // pathNuvem, so "fotos/a.jpg" becomes pathImg + "<guid>.jpg", and concurrent
                    // uploads do not collide on one file.
                    arqWsl = ObjMem.pathImg;
                    extensao = System.IO.Path.GetExtension(pathNuvem);
                    arqWsl += Guid.NewGuid() + extensao;
                    System.IO.File.WriteAllBytes(arqWsl, arq);
                    // FileInfo reads the length from disk when Length is first accessed, which
                    // happens after the write has completed.
                    var arquivo = new System.IO.FileInfo(arqWsl);
                    // The object is stored with the Standard class and a public-read ACL, so it
                    // can be fetched without credentials. PartSize is 6 × 1024 × 1024 bytes per
                    // part when the transfer is split into multipart pieces.
                    fileTransferUtilityRequest = new TransferUtilityUploadRequest
                    {
                        BucketName = ObjMem.bucketS3,
                        FilePath = arqWsl,
                        StorageClass = S3StorageClass.Standard,
                        PartSize = 6291456, // 6 MB.
                        Key = pathNuvem,
                        CannedACL = S3CannedACL.PublicRead
                    };

                    // GetAwaiter().GetResult() blocks until the upload ends and rethrows the
                    // original exception, whereas .Result would wrap it in an AggregateException.
                    fileTransferUtility.UploadAsync(fileTransferUtilityRequest).GetAwaiter().GetResult();
                    return arquivo.Length;
                }
                else
                {
                    var handler = new HttpClient();
                    // The relative route is resolved against BaseAddress. With a base ending in
                    // "api/", "Awss3/Upload" is appended after it; without the trailing slash, the
                    // last segment "api" is replaced.
                    handler.BaseAddress = new Uri(ObjMem.endBucketApi);
                    // The file travels inside the JSON body. Json.NET writes a byte[] as a Base64
                    // string, so the request is about a third larger than the file.
                    var data = new StringContent(JsonConvert.SerializeObject(new
                        S3UpdateDado { arquivo = arq, bucketName = ObjMem.bucketS3, pathNuvem = pathNuvem, publico = true, token = "TOKEN_PLACEHOLDER" }),
                        Encoding.UTF8, "application/json");
                    // .Result blocks the calling thread, and a transport failure surfaces as an
                    // AggregateException.
                    var result = handler.PostAsync("Awss3/Upload", data).Result;

                    if (result.IsSuccessStatusCode)
                    {
                        var read = result.Content.ReadAsStringAsync();
                        var s3Resultado = JsonConvert.DeserializeObject<S3Response>(read.Result);
                        // Two checks are needed: a success code only means the service answered,
                        // while the Status inside the JSON reply tells whether the operation
                        // succeeded. Any other Status turns the reply's Message into the exception
                        // text.
                        if (s3Resultado.Status == System.Net.HttpStatusCode.OK)
                        {
                            return s3Resultado.tamanho;
                        }
                        else
                        {
                            throw new Exception(s3Resultado.Message);
                        }
                    }
                    else
                    {
                        // For a failing status code this throws HttpRequestException, so the
                        // caller sees the HTTP error.
                        result.EnsureSuccessStatusCode();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return 0;
        }

        /// <summary>
        /// Posts a video together with a second key, pathImgMinNuvem, to the video service. It
        /// returns the whole S3Response rather than only a size, so callers can read every field
        /// the reply carries.
        /// </summary>
        public static S3Response UploadVideo(string pathImgMinNuvem, string pathNuvem, byte[] arq, IAmazonS3 S3cli)
        {
            try
            {
                var handler = new HttpClient();
                handler.BaseAddress = new Uri(ObjMem.endVideoBucketApi);
                var data = new StringContent(JsonConvert.SerializeObject(new
                    S3UpdateDado
                {
                    arquivo = arq,
                    bucketName = ObjMem.bucketS3,
                    pathImgMinNuvem = pathImgMinNuvem,
                    pathNuvem = pathNuvem,
                    publico = true,
                    token = "TOKEN_PLACEHOLDER"
                }),
                    Encoding.UTF8, "application/json");
                var result = handler.PostAsync("Awss3/UploadVideo", data).Result;

                if (result.IsSuccessStatusCode)
                {
                    var read = result.Content.ReadAsStringAsync();
                    var s3Resultado = JsonConvert.DeserializeObject<S3Response>(read.Result);
                    if (s3Resultado.Status == System.Net.HttpStatusCode.OK)
                    {
                        return s3Resultado;
                    }
                    else
                    {
                        throw new Exception(s3Resultado.Message);
                    }
                }
                else
                {
                    result.EnsureSuccessStatusCode();
                }
            }
            catch (Exception)
            {
                throw;
            }

            return null;
        }

        public static byte[] DownloadFile(string pathNuvem)
        {
            try
            {
                if (ObjMem.endBucketApi == "local")
                {
                    var data = new S3DownloadDado
                    {
                        bucketName = ObjMem.bucketS3,
                        pathNuvem = pathNuvem,
                        token = "TOKEN_PLACEHOLDER"
                    };
                    var handler = new HttpClient();
                    // No S3 client is involved here: the bytes come from an HTTP GET on
                    // ObjMem.endS3Download followed by bucket and key. Bucket "b" with key
                    // "img/1.png" gives endS3Download + "b/img/1.png", the key concatenated as it
                    // stands. A failing status makes GetByteArrayAsync throw.
                    var resultDown = handler.GetByteArrayAsync(ObjMem.endS3Download + data.bucketName + "/" + data.pathNuvem);
                    return resultDown.Result;
                }
                else
                {
                    var handler = new HttpClient();
                    handler.BaseAddress = new Uri(ObjMem.endBucketApi);
                    var data = new StringContent(JsonConvert.SerializeObject(new
                        S3DownloadDado { bucketName = ObjMem.bucketS3, pathNuvem = pathNuvem, token = "TOKEN_PLACEHOLDER" }),
                        Encoding.UTF8, "application/json");
                    var result = handler.PostAsync("Awss3/Download", data).Result;

                    if (result.IsSuccessStatusCode)
                    {
                        var read = result.Content.ReadAsStringAsync();
                        var s3Resultado = JsonConvert.DeserializeObject<S3Response>(read.Result);
                        if (s3Resultado.Status == System.Net.HttpStatusCode.OK)
                        {
                            // On this route the file comes back inside the JSON reply, as the
                            // arquivo field of S3Response.
                            return s3Resultado.arquivo;
                        }
                        else
                        {
                            throw new Exception(s3Resultado.Message);
                        }
                    }
                    else
                    {
                        result.EnsureSuccessStatusCode();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return null;
        }

        /// <summary>
        /// Copies an object to a new key within the same bucket, since ObjMem.bucketS3 is both
        /// source and destination. The copy is made public-read, which is publico = true on the
        /// HTTP route. Nothing is returned, and a failure surfaces as an exception.
        /// </summary>
        public static void CopyFile(string pathOrigem, string pathDestino, IAmazonS3 S3cli)
        {
            try
            {
                if (ObjMem.endBucketApi == "local")
                {
                    CopyObjectRequest request = new CopyObjectRequest
                    {
                        SourceBucket = ObjMem.bucketS3,
                        SourceKey = pathOrigem,
                        DestinationBucket = ObjMem.bucketS3,
                        DestinationKey = pathDestino,
                        CannedACL = S3CannedACL.PublicRead
                    };
                    // .Result makes the method return only after S3 has answered the copy; the
                    // response object itself is not inspected.
                    var resultCopy = S3cli.CopyObjectAsync(request).Result;
                }
                else
                {
                    var handler = new HttpClient();
                    handler.BaseAddress = new Uri(ObjMem.endBucketApi);
                    var data = new StringContent(JsonConvert.SerializeObject(new
                        S3CopyDado
                        {
                            bucketOrigem = ObjMem.bucketS3,
                            caminhoOrigem = pathOrigem,
                            bucketDestino = ObjMem.bucketS3,
                            caminhoDestino = pathDestino,
                            publico = true,
                            token = "TOKEN_PLACEHOLDER"
                        }), Encoding.UTF8, "application/json");
                    var result = handler.PostAsync("Awss3/Copy", data).Result;

                    // Unlike the upload and download routes, only the HTTP status is checked here;
                    // the reply body is not read.
                    if (!result.IsSuccessStatusCode)
                    {
                        result.EnsureSuccessStatusCode();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Removes the object at key path from ObjMem.bucketS3, either directly or through the
        /// service's Awss3/Delete route.
        /// </summary>
        public static void DeleteFile(string path, IAmazonS3 S3cli)
        {
            try
            {
                if (ObjMem.endBucketApi == "local")
                {
                    var deleteObjectRequest = new DeleteObjectRequest { BucketName = ObjMem.bucketS3, Key = path };
                    Console.WriteLine("Deleting an object");
                    var deleteObjResult = S3cli.DeleteObjectAsync(deleteObjectRequest).Result;
                }
                else
                {
                    var handler = new HttpClient();
                    handler.BaseAddress = new Uri(ObjMem.endBucketApi);
                    // The delete request reuses the S3DownloadDado shape, which holds bucket, key
                    // and token, as its body.
                    var data = new StringContent(JsonConvert.SerializeObject(new
                        S3DownloadDado { bucketName = ObjMem.bucketS3, pathNuvem = path, token = "TOKEN_PLACEHOLDER" }),
                        Encoding.UTF8, "application/json");
                    var result = handler.PostAsync("Awss3/Delete", data).Result;

                    if (!result.IsSuccessStatusCode)
                    {
                        result.EnsureSuccessStatusCode();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
