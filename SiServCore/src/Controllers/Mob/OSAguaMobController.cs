/*
 * Handles login, lookups, opening, release and updating of OSAgua service orders for mobile
 * clients, all through one OSAguaLibMob built with the request's token. Reads use POST with a
 * QueryDado body, except one GET test endpoint. The update takes its item list from the body and
 * its remaining values from other request data.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using BraroRel.ResultModels;
using BraroRel.QueryModels;
using SiServCore.Helpers;
using JalneVik.Mobile.OSAgua;
using DraleRio.MobModels.Login;
using System.Collections.Generic;
using DraleRio.MobModels.OSAgua;

namespace SiServCore.Controllers.Mob
{
    [Route("api/mob/[controller]")]
    public class OSAguaMobController : Controller
    {
        private string token;
        private OSAguaLibMob lib;


        public OSAguaMobController(IHttpContextAccessor accessor)
        {
            this.token = ContextoUtil.GetToken(accessor.HttpContext.Request);
            lib = new OSAguaLibMob(token);
        }

        #region Auth

        [HttpPost("Login")]
        public ResultadoObjDado Login([FromBody] UsuarioLoginMob2 u)
        {
            return lib.Login(u);
        }

        #endregion Auth

        #region GET

        [HttpPost("GetSelPessoa")]
        public ResultadoListaDado GetSelPessoa([FromBody] QueryDado qd)
        {
            return lib.GetSelPessoa(qd);
        }

        [HttpGet("GetSelPessoaTeste")]
        public ResultadoListaDado GetSelPessoaTeste()
        {
            // A default QueryDado with only take set to 50 lets this lookup be run from a browser
            // without sending a body.
            var qd = new QueryDado();
            qd.take = 50;
            return lib.GetSelPessoa(qd);
        }

        [HttpPost("GetAbrirOS")]
        public ResultadoObjDado GetAbrirOS([FromBody] QueryDado qd)
        {
            return lib.GetAbrirOS(qd);
        }

        [HttpPost("GetOrdemServicoByBuscaAddOS")]
        public ResultadoListaDado GetOrdemServicoByBuscaAddOS([FromBody] QueryDado qd)
        {
            return lib.GetOrdemServicoByBuscaAddOS(qd);
        }

        [HttpPost("GetItensOS")]
        public ResultadoListaDado GetItensOS([FromBody] QueryDado qd)
        {
            return lib.GetItensOS(qd);
        }

        [HttpPost("GetLiberarOS")]
        public ResultadoObjDado GetLiberarOS([FromBody] QueryDado qd)
        {
            return lib.GetLiberarOS(qd);
        }

        #endregion GET

        #region UPDATE
        [HttpPost("UpdateOrdemServico")]
        public ResultadoListaDado UpdateOrdemServico(int idOS,
           bool concluir,string obs,
           string fonte,string user,
        [FromBody] List<ItensOSAguaMob> listaItens)
        {
            // idOS, concluir, obs, fonte and user are simple types without attributes, so they
            // bind from query, route or form values; when absent they arrive as 0, false and null.
            // Note that listaItens moves to second place in the lib call.
            return lib.UpdateOrdemServico(idOS,listaItens,concluir,obs,fonte,user);
        }
        #endregion UPDATE
    }
}
