/*
 * Exposes four POST endpoints under api/mob/CarrinhoGerMob that hand the JSON request body
 * straight to one CarrinhoGerLibMob and return its result unchanged. That library object is built
 * in the constructor from a token read from the incoming request, so each action runs with the
 * caller's token.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using DraleRio.MobModels.OSMh.Ger;
using SiServCore.Helpers;
using JalneVik.Mobile.Ger;
using Amazon.S3;

namespace SiServCore.Controllers.Mob
{
    [Route("api/mob/[controller]")]
    public class CarrinhoGerMobController : Controller   {
        private IOptions<ConfigSettings> config;
        private CarrinhoGerLibMob lib;

        /// <summary>
        /// Reading the token here requires accessor.HttpContext to be set when the controller is
        /// constructed.
        /// </summary>
        public CarrinhoGerMobController(IHttpContextAccessor accessor, IOptions<ConfigSettings> _config) {
            config = _config;
            string token = ContextoUtil.GetToken(accessor.HttpContext.Request);
            lib = new CarrinhoGerLibMob(token);
        }

        [HttpPost("GetCarrinhos")]
        public ResultadoListaDado GetCarrinhos([FromBody]QueryDado qd)
        {
            return lib.GetCarrinhos(qd);
        }

        [HttpPost("GetCarrinhoApp")]
        public ResultadoObjDado GetCarrinhoApp([FromBody]QueryDado qd)
        {
            return lib.GetCarrinhoApp(qd);
        }

        [HttpPost("GetItensCarrinhoApp")]
        public ResultadoListaDado GetItensCarrinhoApp([FromBody]QueryDado qd)
        {
            return lib.GetItensCarrinhoApp(qd);
        }

        /// <summary>
        /// Unlike the three read endpoints, which take a QueryDado, this one binds the body to an
        /// ItensCarrinhoGerMob.
        /// </summary>
        [HttpPost("UpdateCarrinhoApp")]
        public ResultadoObjDado UpdateCarrinhoApp([FromBody]ItensCarrinhoGerMob pessoaCad)
        {
            return lib.UpdateCarrinhoApp(pessoaCad);
        }

        
    }
}
