/*
 * Groups the general mobile endpoints under api/mob/GerMob, each a thin call into a GerLibMob
 * built per request from the caller's token and the S3 client. Reads filed under the groups
 * "planos", "preferencias", "duvidas", "feedback" and "notificacoes" go through CacheUtil, and
 * each matching update or insert deletes its group before calling the library. The other reads and
 * writes, including the GetProf family and plan history, skip the cache and reach the library on
 * every call.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using DraleRio.MobModels.OSMh;
using DraleRio.MobModels.OSMh.Ger;
using Amazon.S3;
using SiServCore.Helpers;
using JalneVik.Mobile.Ger;
using BrameTia.GerModels;

namespace SiServCore.Controllers.Mob
{
    [Route("api/mob/[controller]")]
    public class GerMobController : Controller   {
        private IOptions<ConfigSettings> config;
        private GerLibMob lib;
        private IAmazonS3 S3Client { get; set; }
        private string token;

        /// <summary>
        /// A new controller per request means lib always carries the token of the request being
        /// served.
        /// </summary>
        public GerMobController(IHttpContextAccessor accessor, IOptions<ConfigSettings> _config, IAmazonS3 s3cli) {
            S3Client = s3cli;
            config = _config;
            token = ContextoUtil.GetToken(accessor.HttpContext.Request);
            lib = new GerLibMob(token, S3Client);
        }

        [HttpGet("GetEsq")]
        public ResultadoListaDado GetEsq()
        {
            // Takes no input and is not cached.
            return lib.GetEsq();
        }

        [HttpGet("GetTesteCon")]
        public ResultadoObjDado GetTesteCon(string token)
        {            
            return lib.GetTesteCon(token);            
        }

        [HttpPost("GetEsquemas")]
        public ResultadoListaDado GetEsquemas([FromBody]QueryDado qd)
        {            
            return lib.GetEsquemas(qd);                        
        }

        [HttpPost("GetProfs")]
        public ResultadoListaDado GetProfs([FromBody]QueryDado qd)
        {
            return lib.GetProfs(qd);                        
        }

        [HttpPost("GetProf")]
        public ResultadoObjDado GetProf([FromBody]QueryDado qd)
        {
            return lib.GetProf(qd);                        
        }

        [HttpPost("GetHistPlanos")]
        public ResultadoListaDado GetHistPlanos([FromBody]QueryDado qd)
        {
            return lib.GetHistPlanos(qd);                        
        }

        [HttpPost("GetProfTot")]
        public ResultadoObjDado GetProfTot([FromBody]QueryDado qd)
        {
            return lib.GetProfTot(qd);
        }

        [HttpPost("GetPlanos")]
        public ResultadoListaDado GetPlanos([FromBody]QueryDado qd)
        {            
            // Shares the "planos" group with GetPlanosMob and GetPlanoMob, so UpdatePlanoMob
            // clears the cached entries of all three.
            return CacheUtil.GetLista(token, "planos", CacheUtil.GetNomeMetodo(), qd, lib.GetPlanos);            
        }             

        [HttpPost("GetEspacoOcupado")]
        public ResultadoObjDado GetEspacoOcupado([FromBody]QueryDado qd)
        {            
            return lib.GetEspacoOcupado(qd);            
        } 

        [HttpPost("InsertHistPlanos")]
        public ResultadoObjDado InsertHistPlanos([FromBody]BrameTia.GerModels.HistPlanos pessoaCad)
        {
            return lib.InsertHistPlanos(pessoaCad);
        }

        [HttpPost("GetProfById")]
        public ResultadoObjDado GetProfById([FromBody]QueryDado qd)
        {
            return lib.GetProfById(qd);
        }

        [HttpPost("GetProfConfigById")]
        public ResultadoObjDado GetProfConfigById([FromBody]QueryDado qd)
        {
            return lib.GetProfConfigById(qd);
        }

        [HttpPost("GetConfigAtu")]
        public ResultadoObjDado GetConfigAtu([FromBody]QueryDado qd)
        {
            return lib.GetConfigAtu(qd);
        }

        [HttpPost("UpdateProf")]
        public ResultadoObjDado UpdateProf([FromBody]DraleRio.MobModels.OSMh.ProfMhMob pessoaCad)
        {
            return lib.UpdateProf(pessoaCad);
        }

        [HttpPost("RegistrarTokenProf")]
        public ResultadoObjDado RegistrarTokenProf([FromBody]QueryDado qd)
        {
            return lib.RegistrarTokenProf(qd);
        }

        [HttpPost("RegistrarTokenCli")]
        public ResultadoObjDado RegistrarTokenCli([FromBody]QueryDado qd)
        {
            return lib.RegistrarTokenCli(qd);
        }

        [HttpPost("GetPreferencias")]
        public ResultadoObjDado GetPreferencias([FromBody]QueryDado qd)
        {            
            return CacheUtil.GetObj(token, "preferencias", CacheUtil.GetNomeMetodo(), qd, lib.GetPreferencias);            
        }

        [HttpPost("UpdatePreferencias")]
        public ResultadoObjDado UpdatePreferencias([FromBody]DraleRio.MobModels.OSMh.PrefereMob pref)
        {
            // Deleting before the write keeps GetPreferencias from returning the entry cached
            // under "preferencias" before this update.
            CacheUtil.Delete(token, "preferencias");
            return lib.UpdatePreferencias(pref);
        }

        [HttpPost("GetDuvidasFrequentes")]
        public ResultadoListaDado GetDuvidasFrequentes([FromBody]QueryDado qd)
        {            
            // GetDuvidasFrequentes and GetDuvida share the "duvidas" group, so
            // UpdateDuvidasFrequentes empties the list and single-item entries together.
            return CacheUtil.GetLista(token, "duvidas", CacheUtil.GetNomeMetodo(), qd, lib.GetDuvidasFrequentes);            
        }

        [HttpPost("GetDuvida")]
        public ResultadoObjDado GetDuvida([FromBody]QueryDado qd)
        {            
            return CacheUtil.GetObj(token, "duvidas", CacheUtil.GetNomeMetodo(), qd, lib.GetDuvida);            
        }

        [HttpPost("UpdateDuvidasFrequentes")]
        public ResultadoObjDado UpdateDuvidasFrequentes([FromBody]BrameTia.GerModels.DuvidasFrequentes pref)
        {
            CacheUtil.Delete(token, "duvidas");
            return lib.UpdateDuvidasFrequentes(pref);
        }

        [HttpPost("GetFeedBack")]
        public ResultadoListaDado GetFeedBack([FromBody]QueryDado qd)
        {            
            return CacheUtil.GetLista(token, "feedback", CacheUtil.GetNomeMetodo(), qd, lib.GetFeedBack);                        
        }             

        [HttpPost("GetFeed")]
        public ResultadoObjDado GetFeed([FromBody]QueryDado qd)
        {            
            return CacheUtil.GetObj(token, "feedback", CacheUtil.GetNomeMetodo(), qd, lib.GetFeed);
        }

        [HttpPost("GetMultiOS")]
        public ResultadoListaDado GetMultiOS([FromBody]QueryDado qd)
        {
            return lib.GetMultiOS(qd);
        }

        [HttpPost("InsertFeedBack")]
        public ResultadoObjDado InsertFeedBack([FromBody]BrameTia.GerModels.FeedBack pref)
        {
            // Clears the "feedback" group used by both GetFeedBack and GetFeed.
            CacheUtil.Delete(token, "feedback");
            return lib.InsertFeedBack(pref);
        }

        [HttpPost("GetNotificacoes")]
        public ResultadoListaDado GetNotificacoes([FromBody]QueryDado qd)
        {            
            return CacheUtil.GetLista(token, "notificacoes", CacheUtil.GetNomeMetodo(), qd, lib.GetNotificacoes);            
        }             

        [HttpPost("GetNotificacao")]
        public ResultadoObjDado GetNotificacao([FromBody]QueryDado qd)
        {            
            return CacheUtil.GetObj(token, "notificacoes", CacheUtil.GetNomeMetodo(), qd, lib.GetNotificacao);
        }

        [HttpPost("InsertNotificacao")]
        public ResultadoObjDado InsertNotificacao([FromBody]DraleRio.MobModels.OSMh.Ger.NotificaMob pref)
        {
            CacheUtil.Delete(token, "notificacoes");
            return lib.InsertNotificacao(pref);
        }

        [HttpPost("GetPlanosMob")]
        public ResultadoListaDado GetPlanosMob([FromBody]QueryDado qd)
        {            
            return CacheUtil.GetLista(token, "planos", CacheUtil.GetNomeMetodo(), qd, lib.GetPlanosMob);            
        }  

        [HttpPost("GetPlanoMob")]
        public ResultadoObjDado GetPlanoMob([FromBody]QueryDado qd)
        {            
            return CacheUtil.GetObj(token, "planos", CacheUtil.GetNomeMetodo(), qd, lib.GetPlanoMob);            
        }

        [HttpPost("UpdatePlanoMob")]
        public ResultadoObjDado UpdatePlanoMob([FromBody]BrameTia.GerModels.Planos pref)
        {
            CacheUtil.Delete(token, "planos");
            return lib.UpdatePlanoMob(pref);
        }

        [HttpGet("GetPagSeguro")]
        public ActionResult GetPagSeguro(string referencia)
        {
            CacheUtil.Delete(token, "planos_anunciantes_hist");
            lib.PagSeguroPago(referencia);

            return Ok();
        }

        [HttpPost("DeleteProfissionalMob")]
        public ResultadoObjDado DeleteProfissionalMob([FromBody]QueryDado qd)
        {            
            return lib.DeleteProfissional(qd);                        
        }
    }
}
