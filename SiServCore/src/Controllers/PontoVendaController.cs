/*
 * Serves point-of-sale data under api/PontoVenda through a PontoVendaLib that is created for each
 * request from the caller's token in OnActionExecuting.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using JalneVik;
using BraroRel.ResultModels;
using BraroRel.QueryModels;
using SiServCore.Helpers;
using BravaRen;
using BravaRen.PostModels;

namespace SiServCore.Controllers
{
    /// <summary>
    /// controller dos pontos de venda
    /// </summary>
    [Route("api/[controller]")]
    public class PontoVendaController : Controller
    {
        /// <summary>
        /// biblioteca dos pontoss de venda
        /// </summary>
        private PontoVendaLib PontoVendaLib;
        public PontoVendaController()
        {
        }

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            var token = ContextoUtil.GetToken(this.Request);
            PontoVendaLib = new PontoVendaLib(token);
            base.OnActionExecuting(context);
        }

        /// <summary>
        /// The same route segment, GetPontoVenda, is registered for both GET and POST. The HTTP
        /// verb chooses the overload, so a GET calls the parameterless library method and a POST
        /// passes its QueryDado body.
        /// </summary>
        [HttpGet("GetPontoVenda")]
        public ResultadoListaDado GetPontoVenda()
        {
            return PontoVendaLib.GetPontoVenda();
        }

        [HttpPost("GetPontoVenda")]
        public ResultadoListaDado GetPontoVenda([FromBody]QueryDado queryDado)
        {
            return PontoVendaLib.GetPontoVenda(queryDado);
        }

        [HttpGet("GetInfoSoftware")]
        public ResultadoListaDado GetInfoSoftware()
        {
            // Parameterless like the GET version of GetPontoVenda, so the library gets no argument
            // besides the token given when it was built.
            return PontoVendaLib.GetInfoSoftware();
        }

        [HttpPost("CadLista")]
        public ResultadoListaDado Post([FromBody]List<PostDado> lista)
        {
            // The bound PostDado list is handed to AtualizarLista unchanged, and its result is
            // returned as the response.
            return PontoVendaLib.AtualizarLista(lista);
        }
    }
}
