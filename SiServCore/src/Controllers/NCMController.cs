using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using DraleRio.Models;
using BravaRen;
using JalneVik;
using BraroRel.ResultModels;
using BraroRel.QueryModels;
using SiServCore.Helpers;
using BravaRen.PostModels;

namespace SiServCore.Controllers
{
    /// <summary>
    /// controller das NCMs
    /// </summary>
    [Route("api/[controller]")]
    public class NCMController : Controller
    {
        /// <summary>
        /// biblioteca das NCMs
        /// </summary>
        private NCMLib NCMLib;
        /// <summary>
        /// The library is created per request with the caller's token.
        /// </summary>
        public NCMController()
        {
        }

        /// <summary>
        /// The library is created per request with the caller's token.
        /// </summary>
        /// <param name="context">contexto da acao</param>
        public override void OnActionExecuting(ActionExecutingContext context)
        {
            var token = ContextoUtil.GetToken(this.Request);
            NCMLib = new NCMLib(token);
            base.OnActionExecuting(context);
        }

        /// <summary>
        /// retorna as NCMs
        /// </summary>
        /// <param name="queryDado">parametros</param>
        /// <returns>as NCMs</returns>
        [HttpPost("GetNCMByValor")]
        public ResultadoListaDado GetNCMByValor([FromBody]QueryDado queryDado)
        {
            return NCMLib.GetNCMByValor(queryDado);
        }

        /// <summary>
        /// retorna os CESTs
        /// </summary>
        /// <param name="queryDado">parametros</param>
        /// <returns>os CESTs</returns>
        [HttpPost("GetCEST")]
        public ResultadoListaDado GetCEST([FromBody]QueryDado queryDado)
        {
            return NCMLib.GetCEST(queryDado);
        }

        [HttpPost("CadLista")]
        public ResultadoListaDado Post([FromBody]List<PostDado> lista)
        {
            return NCMLib.AtualizarLista(lista);
        }

        /// <summary>
        /// CESTs are saved through a separate library method from NCMs, so each list must be posted
        /// to its own route.
        /// </summary>
        [HttpPost("CESTCadLista")]
        public ResultadoListaDado CESTPost([FromBody]List<PostDado> lista)
        {
            return NCMLib.AtualizarListaCEST(lista);
        }

        /// <summary>
        /// The body is not read: the library links every NCM row to its CEST on its own context.
        /// </summary>
        [HttpPost("GetSincNCMCEST")]
        public ResultadoListaDado GetSincNCMCEST([FromBody]QueryDado queryDado)
        {
            return NCMLib.GetSincNCMCEST();
        }
    }
}
