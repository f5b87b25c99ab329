/*
 * Exposes POST endpoints under api/mob/OSMhAdmMob that read and change work orders, their visits,
 * images, documents and linked people, and that build file archives and send email or QR codes.
 * ASP.NET Core builds a new controller for each request. The constructor reads the token from that
 * request and hands it, with the injected S3 client, to OSMhAdmLibMob, which does the data work.
 * Reads go through CacheUtil with a group name and the lib method as the fallback. Each write
 * first calls CacheUtil.Delete on a group and only then calls the lib. A read and the writes that
 * clear it must use exactly the same group string: "pessoa", "os", "visitas_os" or "os_img".
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Primitives;

using JalneVik;
using JalneVik.Config;
using JalneVik.Helpers;
using BrameTia;
using DraleRio;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using Amazon.S3;
using JalneVik.Mobile.OSMh;
using DraleRio.MobModels.OSMh;

using SiServCore.Helpers;
using Microsoft.AspNetCore.Http.Features;
using JalneVik.Mobile.Upload;
using JalneVik.Mobile.Outros;
using BrameTia.NordeVik;

namespace SiServCore.Controllers.Mob {
    [Route("api/mob/[controller]")]
    public class OSMhAdmMobController : Controller
    {
        /// <summary>
        /// Built once per request in the constructor; every action below delegates to it.
        /// </summary>
        private OSMhAdmLibMob lib;

        private IAmazonS3 S3Client { get; set; }
        /// <summary>
        /// Set once from the incoming request and passed both to the lib and as the first argument
        /// of every CacheUtil call in this class.
        /// </summary>
        private string token="";
        public OSMhAdmMobController(IHttpContextAccessor accessor, IAmazonS3 s3Client)
        {
            S3Client = s3Client;
            token = SiServCore.Helpers.ContextoUtil.GetToken(accessor.HttpContext.Request);
            lib = new OSMhAdmLibMob(token, S3Client);
        }
        [HttpPost]
        [Route("GetPessoasOS")]
        public ResultadoListaDado GetPessoasOS([FromBody] QueryDado qd)
        {
            // Cached under "pessoa"; it is cleared by DeletePessoasOS and by the person writes in
            // PessoaMhMobController.
            return CacheUtil.GetLista(token, "pessoa",CacheUtil.GetNomeMetodo(), qd, lib.GetPessoasOS);
        }
        /// <summary>
        /// Route UploadFile reaches this method; the Route attribute, not the C# name, sets the
        /// URL.
        /// </summary>
        [HttpPost]
        [Route("UploadFile")]
        public ResultadoObjDado GetUploadFile([FromBody] QueueLocalMhMob objArq)
        {
            try {
                // Cleared before the upload starts, so the "os_img" reads (images, documents and
                // groups) are dropped even if the upload then throws.
                CacheUtil.Delete(token, "os_img");

                var u = new UploadMhLibMob(token, S3Client);

                // UploadArq is async; GetAwaiter().GetResult() blocks this synchronous action
                // until it ends and rethrows the task's own exception rather than an
                // AggregateException, so the catch reports the real message.
                u.UploadArq(objArq.arqByte, objArq).GetAwaiter().GetResult();

                // A default result with no fields set signals success.
                return new ResultadoObjDado();

            } catch (Exception ex) {
                // Any failure, including a null body that faults on objArq.arqByte, is returned as
                // comErros = true with the message instead of an HTTP error status.
                ResultadoObjDado r = new ResultadoObjDado{ comErros = true, erros = ex.Message };
                return r;
            }
        }
        [HttpPost]
        [Route("DeletePessoasOS")]
        public ResultadoObjDado DeletePessoasOS([FromBody] QueryDado qd)
        {
            CacheUtil.Delete(token, "pessoa");
            return lib.DeletePessoasOS(qd);
        }
        [HttpPost]
        [Route("GetOSVisitaById")]
        public ResultadoObjDado GetOSVisitaById([FromBody] QueryDado qd)
        {
            // The single-visit read shares "visitas_os" with GetOSVisitasById, so UpdateVisitaOS
            // and DeleteVisita clear both.
            return CacheUtil.GetObj(token, "visitas_os", CacheUtil.GetNomeMetodo(), qd, lib.GetOSVisitaById);
        }        

        [HttpPost]
        [Route("GetOS")]
        public ResultadoListaDado GetOS([FromBody] QueryDado qd)
        {
            return CacheUtil.GetLista(token, "os", CacheUtil.GetNomeMetodo(), qd, lib.GetOS);
        }        
        [HttpPost]
        [Route("GetOSVisitasById")]
        public ResultadoListaDado GetOSVisitasById([FromBody] QueryDado qd)
        {
            return CacheUtil.GetLista(token, "visitas_os", CacheUtil.GetNomeMetodo(), qd, lib.GetOSVisitasById);
        }
        [HttpPost]
        [Route("GetGruposOSById")]
        public ResultadoListaDado GetGruposOSById([FromBody] QueryDado qd)
        {
            // Groups, images and documents all sit in "os_img", so UploadFile, UpdateImg,
            // UpdateListaImg and DeleteImg clear all three reads at once.
            return CacheUtil.GetLista(token, "os_img", CacheUtil.GetNomeMetodo(), qd, lib.GetGruposOSNomePastaById);
        }   
        [HttpPost]
        [Route("GetOSImgById")]
        public ResultadoListaDado GetOSImgById([FromBody] QueryDado qd)
        {
            return CacheUtil.GetLista(token, "os_img", CacheUtil.GetNomeMetodo(), qd, lib.GetOSImgById);
        } 
        [HttpPost]
        [Route("GetOSDocById")]
        public ResultadoListaDado GetOSDocById([FromBody] QueryDado qd)
        {
            return CacheUtil.GetLista(token, "os_img", CacheUtil.GetNomeMetodo(), qd, lib.GetOSDocById);
        }                        
        [HttpPost]
        [Route("UpdateOS")]
        public ResultadoObjDado UpdateOSMh([FromBody] OSMhAdmMob pessoaCad)
        {
            // Only "os" is cleared; GetOS and GetOSById read from it.
            CacheUtil.Delete(token, "os");
            return lib.UpdateOS(pessoaCad);
        }   
        [HttpPost]
        [Route("UpdateDatasOS")]
        public ResultadoObjDado UpdateDatasOSMh([FromBody] OSMhDatasAdmMob pessoaCad)
        {
            CacheUtil.Delete(token, "os");
            return lib.UpdateDatasOS(pessoaCad);
        }                    
        [HttpPost]
        [Route("UpdateVisitaOS")]
        public ResultadoObjDado UpdateVisitaOS([FromBody] VisitasMhMob pessoaCad)
        {
            CacheUtil.Delete(token, "visitas_os");
            return lib.UpdateVisitaOS(pessoaCad);
        }              
        [HttpPost]
        [Route("CreateOS")]
        public ResultadoObjDado CreateOS([FromBody] QueryDado qd)
        {
            // Takes a QueryDado rather than a model; clearing "os" first makes the next GetOS go
            // to the lib.
            CacheUtil.Delete(token, "os");
            return lib.CreateOS(qd);
        } 
        [HttpPost]
        [Route("GetOSById")]
        public ResultadoObjDado GetOSById([FromBody] QueryDado qd)
        {         
            return CacheUtil.GetObj(token, "os", CacheUtil.GetNomeMetodo(), qd, lib.GetOSById);
        } 
        [HttpPost]
        [Route("GetStatusEtapa")]
        public ResultadoListaDado GetStatusEtapa([FromBody] QueryDado qd)
        {         
            // Not routed through CacheUtil, so every call reaches the lib.
            return lib.GetStatusEtapa(qd);
        } 
        [HttpPost]
        [Route("UpdateImg")]
        public ResultadoObjDado UpdateImg([FromBody] OSMhImgMob qd)
        { 
            CacheUtil.Delete(token, "os_img");

            return lib.UpdateImg(qd);
        }   
        [HttpPost]
        [Route("UpdateListaImg")]
        public ResultadoObjDado UpdateListaImg([FromBody] List<OSMhImgMob> lista)
        { 
            CacheUtil.Delete(token, "os_img");

            // One cache clear covers the whole list, which goes to the lib in a single call.
            return lib.UpdateListaImg(lista);
        }        
        [HttpPost]
        [Route("DeleteImg")]
        public ResultadoObjDado DeleteImg([FromBody] QueryDado qd)
        {
            CacheUtil.Delete(token, "os_img");
            return lib.DeleteImg(qd);
        }   
        [HttpPost]
        [Route("DeleteOS")]
        public ResultadoObjDado DeleteOS([FromBody] QueryDado qd)
        {
            CacheUtil.Delete(token, "os");
            return lib.DeleteOS(qd);
        }   
        [HttpPost]
        [Route("DeleteVisita")]
        public ResultadoObjDado DeleteVisita([FromBody] QueryDado qd)
        {
            CacheUtil.Delete(token, "visitas_os");
            return lib.DeleteVisita(qd);
        }   

        [HttpPost]
        [Route("GetArquivos")]
        public ActionResult GetArquivos([FromBody] QueryDado qd)
        {
            string basePath = "";
            // Both branches pass GetPathImg the same value that ObjMem.usarBucket holds, so the
            // flag alone picks the base path handed to the lib.
            if(ObjMem.usarBucket) {
                basePath = JalneVik.Helpers.Util.GetPathImg(token, true);
            } else {
                basePath = JalneVik.Helpers.Util.GetPathImg(token, false);
            }
            var mem = lib.GetArquivos(qd, basePath);
            // File sends the lib's result as a zip download named Documentos.zip instead of the
            // JSON result types the other actions return.
            return File(mem, "application/zip", "Documentos.zip");
        }        
        [HttpPost]
        [Route("GetArquivosJson")]
        public ResultadoObjDado GetArquivosJson([FromBody] QueryDado qd)
        {
            string basePath = "";
            if(ObjMem.usarBucket) {
                basePath = JalneVik.Helpers.Util.GetPathImg(token, true);
            } else {
                basePath = JalneVik.Helpers.Util.GetPathImg(token, false);
            }
            var mem = lib.GetArquivos(qd, basePath);
            // Builds the archive the same way as GetArquivos but returns it in objeto of a JSON
            // result instead of a download.
            var r = new ResultadoObjDado { objeto = mem };
            return r;
        }     

        [HttpPost]
        [Route("GetEnviarEmail")]
        public ResultadoObjDado GetEnviarEmail([FromBody] QueryDado qd)
        {
            string basePath = "";
            if(ObjMem.usarBucket) {
                basePath = JalneVik.Helpers.Util.GetPathImg(token, true);
            } else {
                basePath = JalneVik.Helpers.Util.GetPathImg(token, false);
            }
            // Passes the lib the same bucket-or-local base path as GetArquivos.
            return lib.GetEnviarEmail(qd, basePath);
        }

        [HttpPost]
        [Route("GetEnviarQRCode")]
        public ResultadoObjDado GetEnviarQRCode([FromBody] EMailSMSMob qd)
        {
            string basePath = "";
            if(ObjMem.usarBucket) {
                basePath = JalneVik.Helpers.Util.GetPathImg(token, true);
            } else {
                basePath = JalneVik.Helpers.Util.GetPathImg(token, false);
            }
            // Takes an EMailSMSMob body instead of a QueryDado; the base-path steps are the same.
            return lib.GetEnviarQRCode(qd, basePath);
        }
    }
}
