/*
 * Reads and updates the app configuration through a ConfigLibMob built per request from the
 * caller's token. GetConfig goes through CacheUtil under the "config" group, and UpdateConfig
 * deletes that group before writing, so the next GetConfig call does not get the entry cached
 * before the update.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using JalneVik;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using SiServCore.Helpers;
using BrameTia;
using BrameTia.NordeVik;
using JalneVik.Mobile.Config;

namespace SiServCore.Controllers.Mob
{
    [Route("api/mob/[controller]")]
    public class ConfigMobController : Controller   {
        private ConfigLibMob lib;
        private string token;
        public ConfigMobController(IHttpContextAccessor accessor) {
            token = ContextoUtil.GetToken(accessor.HttpContext.Request);
            lib = new ConfigLibMob(token);
        }

        [HttpPost("GetConfig")]
        public ResultadoObjDado GetConfig([FromBody]QueryDado qd)
        {
            return CacheUtil.GetObj(token, "config", CacheUtil.GetNomeMetodo(), qd, lib.GetConfig);            
        }

        [HttpPost("UpdateConfig")]
        public ResultadoObjDado UpdateConfig([FromBody]ConfigSiteApp pessoaCad)
        {
            // The group is emptied before the library call, whatever that call then returns.
            CacheUtil.Delete(token, "config");
            return lib.UpdateConfig(pessoaCad);
        }
        
    }
}
