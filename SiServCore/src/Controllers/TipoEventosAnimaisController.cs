/*
 * Serves api/TipoEventosAnimais with one read and one list save. Both go through a
 * TipoEventosAnimaisLib that OnActionExecuting builds from the request token before each action.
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
    public class TipoEventosAnimaisController : Controller
    {
        #region Declaracoes
        TipoEventosAnimaisLib TipoEventosAnimaisLib;
        #endregion

        #region Construtor
        public TipoEventosAnimaisController()
        {
        }

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            var token = ContextoUtil.GetToken(this.Request);
            // The lib gets this request's token, and each request builds its own instance.
            TipoEventosAnimaisLib = new TipoEventosAnimaisLib(token);
            base.OnActionExecuting(context);
        }
        #endregion

        #region Funcoes
        // POST api/TipoEventosAnimais/GetTipoEventosAnimais
        [HttpPost("GetTipoEventosAnimais")]
        public ResultadoListaDado GetRacas([FromBody] QueryDado queryDado)
        {
            // The C# name GetRacas has no effect on routing. Clients call
            // api/TipoEventosAnimais/GetTipoEventosAnimais, because the URL comes from the
            // attribute template, and the call reaches this class's own lib.
            return TipoEventosAnimaisLib.GetTipoEventosAnimais(queryDado);
        }

        // POST api/TipoEventosAnimais/CadLista
        [HttpPost("CadLista")]
        public ResultadoListaDado Post([FromBody] List<PostDado> lista)
        {
            // The route is api/TipoEventosAnimais/CadLista, with the whole list passed in one
            // call.
            return TipoEventosAnimaisLib.AtualizarLista(lista);
        }
        #endregion
    }
}
