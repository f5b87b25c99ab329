/*
 * Accepts a site news upload made of a JSON NewsMob plus an optional cover image and PDF, and
 * stores them through an UploadMhLibMob built from the request token. The first form file is
 * always parsed as the JSON, while the cover and PDF are picked out by their form field names. A
 * non-empty tokenInfo in the JSON replaces the request token, and any failure becomes a BadRequest
 * carrying the exception.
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
using Newtonsoft.Json;

namespace SiServCore.Controllers.Mob
{
    [Route("api/mob/[controller]")]
    public class UpMhSiteController : Controller
    {
        private IAmazonS3 S3Client { get; set; }

        private UploadMhLibMob lib;

        public UpMhSiteController(IHttpContextAccessor accessor, IAmazonS3 s3Client)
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
                byte[] fbyteCapa = null;
                byte[] fbytePdf = null;
                // The JSON is taken by position, not by name, so the client must send it as the
                // first form file.
                fileBytes = Helpers.Util.ReadFully(_files[0].OpenReadStream());
                // Files are matched by their form field name ("capa" or "pdf"), and either byte
                // array stays null when its field is missing.
                foreach (var file in _files)
                {
                    if (file.Name == "capa")
                        fbyteCapa = Helpers.Util.ReadFully(file.OpenReadStream());
                    if (file.Name == "pdf")
                        fbytePdf = Helpers.Util.ReadFully(file.OpenReadStream());
                }
                string o = Helpers.Util.GetStr(fileBytes);
                NewsMob qr = JsonConvert.DeserializeObject<NewsMob>(o);
                if (!string.IsNullOrEmpty(qr.tokenInfo))
                    lib.SetToken(qr.tokenInfo);
                lib.UploadArqSite(qr, fbyteCapa, fbytePdf);

            }
            catch (Exception e)
            {
                return BadRequest(e);
            }
            return Ok();
        }
    }
}
