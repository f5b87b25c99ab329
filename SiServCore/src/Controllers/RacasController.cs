/*
 * Serves api/Racas with one read taking a QueryDado body and one list save. OnActionExecuting
 * builds a RacasLib from the request token before either action, and both return the lib result as
 * is.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using BravaRen.PostModels;
using JalneVik;
using DraleRio.MyModels;
using SiServCore.Helpers;

namespace SiServCore.Controllers
{
    [Route("api/[controller]")]
    public class RacasController : Controller
    {
        #region Declaracoes
        RacasLib RacasLib;
        #endregion

        #region Construtor
        public RacasController()
        {
        }

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            var token = ContextoUtil.GetToken(this.Request);
            RacasLib = new RacasLib(token);
            base.OnActionExecuting(context);
        }
        #endregion

        #region Funcoes
        // POST api/Racas/GetRacas
        [HttpPost("GetRacas")]
        public ResultadoListaDado GetRacas([FromBody] QueryDado queryDado)
        {
            // Reads use POST so that the QueryDado travels in the body.
            return RacasLib.GetRacas(queryDado);
        }

        // POST api/Racas/CadLista
        [HttpPost("CadLista")]
        public ResultadoListaDado Post([FromBody] List<PostDado> lista)
        {
            // The route is api/Racas/CadLista, and the whole list goes to the lib at once.
            return RacasLib.AtualizarLista(lista);
        }
        #endregion
    }
}
