using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using DraleRio.Models;
using BravaRen;
using JalneVik;
using BraroRel.ResultModels;
using SiServCore.Helpers;
using BravaRen.PostModels;
using BraroRel.QueryModels;

namespace SiServCore.Controllers
{
    /// <summary>
    /// Impressoa não fiscais
    /// </summary>
    [Route("api/[controller]")]
    public class ImpNaoFiscaisController : Controller
    {
        /// <summary>
        /// biblioteca de impressora não fiscais
        /// </summary>
        private ImpNaoFiscaisLib ImpNaoFiscaisLib;
        /// <summary>
        /// Each request gets its own ImpNaoFiscaisLib carrying the token read from the request.
        /// </summary>
        public ImpNaoFiscaisController()
        {
        }

        /// <summary>
        /// cria a biblioteca com o token da requisição antes de cada ação
        /// </summary>
        /// <param name="context">contexto da ação</param>
        public override void OnActionExecuting(ActionExecutingContext context)
        {
            var token = ContextoUtil.GetToken(this.Request);
            ImpNaoFiscaisLib = new ImpNaoFiscaisLib(token);
            base.OnActionExecuting(context);
        }

        /// <summary>
        /// recupera as impressoras não fiscais
        /// </summary>
        /// <param name="queryDado">parametros</param>
        /// <returns>lista de impressoras</returns>
        [HttpPost("GetImpNaoFiscais")]
        public ResultadoListaDado GetImpNaoFiscais([FromBody]QueryDado queryDado)
        {
            return ImpNaoFiscaisLib.GetImpNaoFiscais(queryDado);
        }

        //Post Lista
        [HttpPost("CadLista")]
        public ResultadoListaDado Post([FromBody]List<PostDado> lista)
        {
            return ImpNaoFiscaisLib.AtualizarLista(lista);
        }
    }
}
