/*
 * Serves two POST actions under api/ContaPessoa that pass their inputs straight to ContaPessoaLib
 * and return its result. OnActionExecuting builds that library from the tokenInfo header before
 * each action runs, so a request without the header reaches the library with an empty token.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

using JalneVik;
using SiServCore.Helpers;

using Microsoft.AspNetCore.Http;
using BravaRen;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using BravaRen.PostModels;

namespace SiServCore.Controllers
{
    [Route("api/[controller]")]
    public class ContaPessoaController : Controller
    {
        private JalneVik.ContaPessoaLib ContaPessoaLib;
        
        public ContaPessoaController()
        {
        }

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            String token = ContextoUtil.GetToken(this.Request);
            ContaPessoaLib = new JalneVik.ContaPessoaLib( token);
            base.OnActionExecuting(context);
        }
        
        [HttpPost("GetContaPessoa")]
        public ResultadoListaDado GetContaPessoa([FromBody]QueryDado queryDado)
        {
            return ContaPessoaLib.GetContaPessoa(queryDado);
        }
        
        /// <summary>
        /// Only queryDado comes from the body; idCliente, tipo and tipoPessoa bind from form, route
        /// or query-string values, and each is 0 when absent since nothing requires it.
        /// </summary>
        [HttpPost("GetInsumosPessoaByIdCliente")]
        public ResultadoListaDado GetInsumosPessoaByIdCliente(Int32 idCliente, Int32 tipo, Int32 tipoPessoa, [FromBody]QueryDado queryDado)
        {
            return ContaPessoaLib.GetInsumosPessoaByIdCliente(idCliente, tipo, tipoPessoa, queryDado);
        }
    }
}
