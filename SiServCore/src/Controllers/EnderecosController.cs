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
    /// controller que responde os enderecos
    /// </summary>
    [Route("api/[controller]")]
    public class EnderecosController : Controller
    {
        /// <summary>
        /// biblioteca de enderecos
        /// </summary>
        private EnderecosLib EnderecosLib;
        /// <summary>
        /// Each request gets its own EnderecosLib carrying the token read from the request.
        /// </summary>
        public EnderecosController()
        {
        }

        /// <summary>
        /// monta a biblioteca com o token da requisicao antes da acao
        /// </summary>
        /// <param name="context">contexto da acao</param>
        public override void OnActionExecuting(ActionExecutingContext context)
        {
            var token = ContextoUtil.GetToken(this.Request);
            EnderecosLib = new EnderecosLib(token);
            base.OnActionExecuting(context);
        }

        /// <summary>
        /// recupera os enderecos pelo id da pessoa
        /// </summary>
        /// <param name="queryDado">parametros</param>
        /// <returns>lista de enderecos</returns>
        [HttpPost("GetEnderecosByIdPessoa")]
        public ResultadoListaDado GetEnderecosByIdPessoa([FromBody]QueryDado queryDado)
        {
            return EnderecosLib.GetEnderecosByIdPessoa(queryDado);
        }

        //Post Lista
        [HttpPost("CadLista")]
        public ResultadoListaDado Post([FromBody]List<PostDado> lista)
        {
            return EnderecosLib.AtualizarLista(lista);
        }
    }
}
