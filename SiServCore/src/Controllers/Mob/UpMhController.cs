/*
 * Receives mobile uploads as a multipart form and serves stored files back by name, both through
 * an UploadMhLibMob built from the request token. An upload pairs the raw file bytes with a JSON
 * QueueLocalMhMob, and a non-empty tokenInfo in that JSON replaces the request token before the
 * lib stores the file. A download fetches the bytes from the lib and returns 404 when it gets
 * null.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.FileProviders;
using Microsoft.AspNetCore.Hosting;
using JalneVik;
using DraleRio.MobModels.OSMh;
using BraroRel;
using Amazon.S3;
using Newtonsoft.Json;
using BrameTia;
using JalneVik.Mobile.Upload;
using Microsoft.Extensions.Options;

namespace SiServCore.Controllers.Mob
{
    [Route("api/mob/[controller]")]
    public class UpMhController : Controller
    {
        private IAmazonS3 S3Client { get; set; }

        private UploadMhLibMob lib;

        public UpMhController(IHttpContextAccessor accessor, IAmazonS3 s3Client)
        {
            S3Client = s3Client;
            string token = Helpers.ContextoUtil.GetToken(accessor.HttpContext.Request);
            lib = new UploadMhLibMob(token, S3Client);
        }

        [HttpPost]
#pragma warning disable CS1998
        public ActionResult UploadFile()
        {
            IFormFileCollection _files = Request.Form.Files;
            if (Request.Form.Files.Count < 2)                       //Deverá vir o arquivo e o objeto resultante do arquivo
                return BadRequest("Necessário arquivo e objeto para upload ocorrer de forma correta");

            var _hasError = 0;

            if (_hasError == 1)
            {
                return BadRequest();
            }

            // Only exactly two files are processed; with three or more, nothing is uploaded and Ok
            // is still returned.
            if (_files.Count == 2)
            {
                try
                {
                    byte[] fileBytes = null;
                    byte[] fileBytesObj = null;
                    fileBytes = Helpers.Util.ReadFully(_files[0].OpenReadStream());
                    fileBytesObj = Helpers.Util.ReadFully(_files[1].OpenReadStream());
                    // The second form file holds the JSON description, which is turned into a
                    // string and then into the queue object.
                    string o = Helpers.Util.GetStr(fileBytesObj);
                    QueueLocalMhMob qr = JsonConvert.DeserializeObject<QueueLocalMhMob>(o);
                    // A non-empty tokenInfo in the JSON overrides the token taken from the request
                    // headers for this upload.
                    if (!string.IsNullOrEmpty(qr.tokenInfo))
                        lib.SetToken(qr.tokenInfo);
                    // The async upload is waited on synchronously, so any exception it throws
                    // reaches the catch below and becomes a BadRequest carrying the exception.
                    lib.UploadArq(fileBytes, qr).GetAwaiter().GetResult();

                }
                catch (Exception e)
                {
                    return BadRequest(e);
                }
            }
            return Ok();
        }

        [HttpGet]
        public async Task<IActionResult> Download(string filename)
        {
            byte[] arquivo = lib.DownloadArq(filename);
            if (arquivo == null)
                return NotFound();

            string contentType;
            // The MIME type comes from the file name's extension, e.g. "foto.png" gives
            // "image/png", while an unknown extension falls back to application/octet-stream.
            if (!new FileExtensionContentTypeProvider().TryGetContentType(filename, out contentType))
                contentType = "application/octet-stream";
            return File(arquivo, contentType, filename);
        }
    }
}
