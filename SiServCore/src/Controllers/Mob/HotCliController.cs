/*
 * Handles two calls under api/HotCli rather than api/mob, turning the boolean from HotCliLibMob
 * into an HTTP status: true gives 200 OK and false gives 404 Not Found, with no body either way.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using BrameTia.NordeVik;
using Microsoft.Extensions.Options;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using SiServCore.Helpers;
using JalneVik.Mobile.HotCli;
using BrameTia.GerModels;

namespace SiServCore.Controllers.Mob
{
    [Route("api/[controller]")]
    public class HotCliController : Controller   {
        private IOptions<ConfigSettings> config;
        private HotCliLibMob lib;

        public HotCliController(IHttpContextAccessor accessor, IOptions<ConfigSettings> _config) {
            config = _config;
            // The token is only used to build lib and is not kept.
            string token = ContextoUtil.GetToken(accessor.HttpContext.Request);
            lib = new HotCliLibMob(token);
        }

        [HttpPost("Post")]
        public ActionResult Post([FromBody]BrameTia.GerModels.HotClientes cli)
        {
            bool retorno = lib.CadHotCli(cli);
            if (retorno == true)
            {
                return Ok();
            } else {
                return NotFound();
            }
        }

        [HttpGet]
        public ActionResult CadHotCli(string email)
        {
            bool retorno = lib.PreCadAnunciante(email);
            if (retorno == true)
            {
                return Ok();
            } else {
                return NotFound();
            }
        }        
    }
}
