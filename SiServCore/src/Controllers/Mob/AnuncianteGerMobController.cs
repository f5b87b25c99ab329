/*
 * Serves the advertiser endpoints under api/mob, each a thin call into one AnuncianteGerLibMob
 * built per request from the caller's token and the S3 client. Most reads go through CacheUtil
 * with a cache group name, the query and the library method passed as a delegate rather than
 * called here. The update action deletes the "anunciantes" group before writing, so reads filed
 * under that group are not answered from entries cached before the change.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using DraleRio.MobModels.OSMh.Ger;
using Amazon.S3;
using SiServCore.Helpers;
using JalneVik.Mobile.Ger;


namespace SiServCore.Controllers.Mob
{
    [Route("api/mob/[controller]")]
    public class AnuncianteGerMobController : Controller   {
        private IOptions<ConfigSettings> config;
        private AnuncianteGerLibMob lib;
        private IAmazonS3 S3Client { get; set; }
        private string token;

        /// <summary>
        /// ASP.NET Core builds a new controller for each request, so the token and the library
        /// built from it always match the request being served.
        /// </summary>
        public AnuncianteGerMobController(IHttpContextAccessor accessor, IOptions<ConfigSettings> _config, IAmazonS3 s3cli) {
            S3Client = s3cli;
            config = _config;
            token = ContextoUtil.GetToken(accessor.HttpContext.Request);
            lib = new AnuncianteGerLibMob(token, S3Client);
        }

        [HttpPost("GetAnunciantes")]
        public ResultadoListaDado GetAnunciantes([FromBody]QueryDado qd)
        {            
            return CacheUtil.GetLista(token, "anunciantes", CacheUtil.GetNomeMetodo(), qd, lib.GetAnunciantes);            
        }

        [HttpPost("GetAnunciantesApp")]
        public ResultadoListaDado GetAnunciantesApp([FromBody]QueryDado qd)
        {            
            return CacheUtil.GetLista(token, "anunciantes", CacheUtil.GetNomeMetodo(), qd, lib.GetAnunciantesApp);            
        }

        [HttpPost("GetAnunciante")]
        public ResultadoObjDado GetAnunciante([FromBody]QueryDado qd)
        {            
            return CacheUtil.GetObj(token, "anunciantes", CacheUtil.GetNomeMetodo(), qd, lib.GetAnunciante);            
        }

        [HttpPost("GetAnunciantesTot")]
        public ResultadoObjDado GetAnunciantesTot([FromBody]QueryDado qd)
        {
            return CacheUtil.GetObj(token, "anunciantes", CacheUtil.GetNomeMetodo(), qd, lib.GetAnunciantesTot);            
        }

        [HttpPost("GetTipoAnunciantes")]
        public ResultadoListaDado GetTipoAnunciantes([FromBody]QueryDado qd)
        {
            // Skips CacheUtil, so every call reaches the library.
            return lib.GetTipoAnunciantes(qd);
        }

        [HttpPost("GetAnunciantesProd")]
        public ResultadoListaDado GetAnunciantesProd([FromBody]QueryDado qd)
        {            
            // Uses its own group "prod_anunciantes", which the update action below does not
            // delete.
            return CacheUtil.GetLista(token, "prod_anunciantes", CacheUtil.GetNomeMetodo(), qd, lib.GetAnunciantesProd);            
        }

        /// <summary>
        /// The route is UpdateAnunciante although the method is UpdateProd, and clients call the
        /// route name. The library's second argument is passed as null.
        /// </summary>
        [HttpPost("UpdateAnunciante")]
        public ResultadoObjDado UpdateProd([FromBody]AnuncianteGerMob pessoaCad)
        {
            CacheUtil.Delete(token, "anunciantes");
            return lib.UpdateAnunciante(pessoaCad, null);
        }

        
    }
}
