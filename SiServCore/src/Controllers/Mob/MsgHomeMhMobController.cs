/*
 * Serves message-home data to mobile clients as POST actions under api/mob/MsgHomeMhMob, each
 * passing its QueryDado body straight to a MsgHomeMhLibMob built with the request's token. List
 * queries return ResultadoListaDado, while the lookups by id return ResultadoObjDado.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Options;
using BraroRel.ResultModels;
using BraroRel.QueryModels;
using SiServCore.Helpers;
using JalneVik.Mobile.OSMh;

namespace SiServCore.Controllers.Mob
{
    [Route("api/mob/[controller]")]
    public class MsgHomeMhMobController : Controller
    {
        private MsgHomeMhLibMob lib;

        public MsgHomeMhMobController(IHttpContextAccessor accessor)
        {
            var token = ContextoUtil.GetToken(accessor.HttpContext.Request);
            // A fresh lib per request ties every query to the caller's token; nothing in this
            // controller caches, so each call reaches the lib.
            lib = new MsgHomeMhLibMob(token);
        }

        [HttpPost("GetGruposMsgHome")]
        public ResultadoListaDado GetGruposMsgHome([FromBody] QueryDado qd)
        {
            return lib.GetGruposMsgHome(qd);
        }

        /// <summary>
        /// The numbered variants differ only in which lib method they call, and all three accept
        /// the same QueryDado body.
        /// </summary>
        [HttpPost("GetGruposMsgHome2")]
        public ResultadoListaDado GetGruposMsgHome2([FromBody] QueryDado qd)
        {
            return lib.GetGruposMsgHome2(qd);
        }

        [HttpPost("GetGruposMsgHome3")]
        public ResultadoListaDado GetGruposMsgHome3([FromBody] QueryDado qd)
        {
            return lib.GetGruposMsgHome3(qd);
        }

        [HttpPost("GetMsgHomeId")]
        public ResultadoObjDado GetMsgHomeId([FromBody] QueryDado qd)
        {
            return lib.GetMsgHomeId(qd);
        }
        [HttpPost("GetMsgHomePdfId")]
        public ResultadoObjDado GetMsgHomePdfId([FromBody] QueryDado qd)
        {
            return lib.GetMsgHomePdfId(qd);
        }

        [HttpPost("GetMsgHome")]
        public ResultadoListaDado GetMsgHome([FromBody] QueryDado qd)
        {
            return lib.GetMsgHome(qd);
        }
        [HttpPost("GetContato")]
        public ResultadoListaDado GetContato([FromBody] QueryDado qd)
        {
            return lib.GetContato(qd);
        }

    }
}
