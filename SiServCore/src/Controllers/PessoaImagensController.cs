/*
 * Reads and bulk-updates person images under api/PessoaImagens, creating a PessoaImagensLib for
 * each request from the caller's token in OnActionExecuting. Both actions are POSTs that take JSON
 * bodies.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using BravaRen;
using JalneVik;
using BraroRel.ResultModels;
using BraroRel.QueryModels;
using DraleRio.Models;
using SiServCore.Helpers;
using BravaRen.PostModels;
using Microsoft.Extensions.Options;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Filters;

namespace SiServCore.Controllers
{
    [Route("api/[controller]")]
    public class PessoaImagensController : Controller
    {
        private PessoaImagensLib PessoaImagensLib;
        public PessoaImagensController()
        {
        }

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            var token = ContextoUtil.GetToken(this.Request);
            PessoaImagensLib = new PessoaImagensLib(token);
            base.OnActionExecuting(context);
        }

        //Get Image dos cadastros com foreign key Pessoa
        [HttpPost("GetPessoaImagensByIdPadrao")]
        public ResultadoListaDado GetPessoaImagensByIdPadrao([FromBody]QueryDado queryDado)
        {
            // Takes a QueryDado body, whereas EmpresasController offers a GET with the same route
            // name that takes an integer id.
            return PessoaImagensLib.GetPessoaImagensByIdPadrao(queryDado);
        }

        //Post Lista
        [HttpPost("CadLista")]
        public ResultadoListaDado Post([FromBody]List<PostDado> lista)
        {
            // The PostDado list goes to AtualizarLista exactly as bound, with no check made in
            // this controller.
            return PessoaImagensLib.AtualizarLista(lista);
        }
    }
}
