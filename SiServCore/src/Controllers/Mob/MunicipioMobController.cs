/*
 * Returns municipality and state lists to mobile clients, routing each request through
 * CacheUtil.GetLista keyed by token, group name, calling method and query.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using BraroRel.ResultModels;
using BraroRel.QueryModels;
using SiServCore.Helpers;
using System.Net.Http;
using Microsoft.Extensions.Options;
using JalneVik.Mobile.Municipio;

namespace SiServCore.Controllers.Mob
{
    [Route("api/mob/[controller]")]
    public class MunicipioMobController : Controller
    {
        private IOptions<ConfigSettings> config;
        private MunicipioLibMob lib;
        private string token;
        public MunicipioMobController(IHttpContextAccessor accessor,  
               IOptions<ConfigSettings> _config)
        {
            config = _config;
           var token = ContextoUtil.GetToken(accessor.HttpContext.Request);
            this.token = token;
            lib = new MunicipioLibMob(token);
        }

        [HttpPost("GetMunicipios")]
        public ResultadoListaDado GetMunicipios([FromBody] QueryDado qd)
        {
            // The lib method is passed as a delegate rather than called here, leaving CacheUtil to
            // decide when GetMunicipios runs; the result of GetNomeMetodo becomes part of the key.
            return CacheUtil.GetLista(token,"municipios",CacheUtil.GetNomeMetodo(),qd, lib.GetMunicipios);
        }
        [HttpPost("GetEstados")]
        public ResultadoListaDado GetEstados([FromBody] QueryDado qd)
        {
            return CacheUtil.GetLista(token,"estados",CacheUtil.GetNomeMetodo(),qd, lib.GetEstados);
        }

    }
}
