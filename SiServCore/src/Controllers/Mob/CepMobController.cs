/*
 * Serves CEP lookups at api/mob/CepMob/GetCep, building a CepLib with the caller's token for each
 * request and sending each query through CacheUtil under the "cep" group, with CepLib.GetCep
 * passed as a delegate.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using JalneVik;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using SiServCore.Helpers;

namespace SiServCore.Controllers.Mob
{
    [Route("api/mob/[controller]")]
    public class CepMobController : Controller   {
        private CepLib CepLib;
        private string token;

        public CepMobController(IHttpContextAccessor accessor) {
            token = ContextoUtil.GetToken(accessor.HttpContext.Request);
            CepLib = new CepLib(token);
        }

        [HttpPost("GetCep")]
        public ResultadoListaDado GetCep([FromBody]QueryDado queryDado)
        {
            // No action in this controller deletes the "cep" group.
            return SiServCore.Helpers.CacheUtil.GetLista(token, "cep", SiServCore.Helpers.CacheUtil.GetNomeMetodo(), queryDado, CepLib.GetCep);
        }                
    }
}
