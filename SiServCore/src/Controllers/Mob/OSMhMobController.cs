/*
 * Serves the read side of work orders at api/mob/OSMhMob. This covers order lists and single
 * orders, visits, images, documents, groups, stage statuses and a person's recent project, plus
 * zip download and email sending. Each request builds OSMhLibMob from the request token; unlike
 * OSMhAdmMobController, no S3 client is injected. The cached reads use the same group names that
 * OSMhAdmMobController clears on its writes, so changes made there reach these reads.
 */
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

using JalneVik.Mobile.Outros;

namespace SiServCore.Controllers.Mob {
    [Route("api/mob/[controller]")]
    public class OSMhMobController : Controller
    {
        /// <summary>
        /// Set once per request; passed to the lib and as the first argument of every CacheUtil
        /// call.
        /// </summary>
        private string token;
        private OSMhLibMob lib;
        public OSMhMobController(IHttpContextAccessor accessor)
        {
            token = SiServCore.Helpers.ContextoUtil.GetToken(accessor.HttpContext.Request);
            lib = new OSMhLibMob(token);
        }
        [HttpPost]
        [Route("GetArquivos")]
        public ActionResult GetArquivos([FromBody] QueryDado qd)
        {
            string basePath = "";
            // The bucket flag picks the base path exactly as in OSMhAdmMobController.GetArquivos.
            if(ObjMem.usarBucket) {
                basePath = JalneVik.Helpers.Util.GetPathImg(token, true);
            } else {
                basePath = JalneVik.Helpers.Util.GetPathImg(token, false);
            }
            var mem = lib.GetArquivos(qd, basePath);
            // The lib's result goes out as a zip download named Documentos.zip.
            return File(mem, "application/zip", "Documentos.zip");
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
            return lib.GetEnviarEmail(qd, basePath);
        }

        [HttpPost]
        [Route("GetProjetoRecentePessoa")]
        public ResultadoObjDado GetProjetoRecentePessoa([FromBody] QueryDado qd)
        {
            // Cached under "os", so UpdateOS, UpdateDatasOS, CreateOS and DeleteOS in
            // OSMhAdmMobController clear it too.
            return CacheUtil.GetObj(token, "os",CacheUtil.GetNomeMetodo(), qd, lib.GetProjetoRecentePessoa);
        }        

        [HttpPost]
        [Route("GetOSVisitasById")]
        public ResultadoListaDado GetOSVisitasById([FromBody] QueryDado qd)
        {
            // Shares "visitas_os" with the admin visit reads; UpdateVisitaOS and DeleteVisita
            // there clear it.
            return CacheUtil.GetLista(token, "visitas_os", CacheUtil.GetNomeMetodo(), qd, lib.GetOSVisitasById);
        }        
        [HttpPost]
        [Route("GetOS")]
        public ResultadoListaDado GetOS([FromBody] QueryDado qd)
        {
            return CacheUtil.GetLista(token, "os", CacheUtil.GetNomeMetodo(), qd, lib.GetOS);
        }
        /// <summary>
        /// Reached at route GetOSById; the Route attribute sets the URL, so the method name
        /// LoginUsuario plays no part in it.
        /// </summary>
        [HttpPost]
        [Route("GetOSById")]
        public ResultadoObjDado LoginUsuario([FromBody] QueryDado qd)
        {
            return CacheUtil.GetObj(token, "os", CacheUtil.GetNomeMetodo(), qd, lib.GetOSById);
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
        [Route("GetGruposOSById")]
        public ResultadoListaDado GetGruposOSById([FromBody] QueryDado qd)
        {
            // Calls GetGruposOSNomePastaById under "os_img", next to the image and document lists,
            // so an upload or image write in the admin controller clears it.
            return CacheUtil.GetLista(token, "os_img", CacheUtil.GetNomeMetodo(), qd, lib.GetGruposOSNomePastaById);
        }   
        [HttpPost]
        [Route("GetStatusEtapa")]
        public ResultadoListaDado GetStatusEtapa([FromBody] QueryDado qd)
        {         
            // Not cached; every call reaches the lib.
            return lib.GetStatusEtapa(qd);
        } 
    }
}
