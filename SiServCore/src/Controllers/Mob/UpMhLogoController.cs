/*
 * Accepts a single logo upload and stores it through an UploadMhLibMob built from the request
 * token. Only the first form file is used, passed on with its original file name. Any failure
 * while reading or storing, including an empty form, is returned as a BadRequest carrying the
 * exception.
 */
using System;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.FileProviders;
using Microsoft.AspNetCore.Hosting;
using JalneVik;
using DraleRio.MobModels.OSMh;
using BraroRel;
using Microsoft.Extensions.Options;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon;
using Amazon.S3.Util;
using JalneVik.Mobile.Upload;

namespace SiServCore.Controllers.Mob
{
    [Route("api/mob/[controller]")]
    public class UpMhLogoController : Controller
    {
        private IAmazonS3 S3Client { get; set; }

        private UploadMhLibMob lib;

        public UpMhLogoController(IHttpContextAccessor accessor, IOptions<ConfigSettings> _config, IAmazonS3 s3Client)
        {
            S3Client = s3Client;
            string token = Helpers.ContextoUtil.GetToken(accessor.HttpContext.Request);
            lib = new UploadMhLibMob(token, S3Client);
        }

        [HttpPost]
        public ActionResult UploadFile()
        {
            IFormFileCollection _files = Request.Form.Files;
            try
            {
                byte[] fileBytes = null;
                // With no files, indexing the first entry throws, and the catch turns that into a
                // BadRequest.
                fileBytes = Helpers.Util.ReadFully(_files[0].OpenReadStream());
                lib.UploadArqLogo(_files[0].FileName, fileBytes);

            }
            catch (Exception e)
            {
                return BadRequest(e);
            }
            return Ok();
        }
    }
}
