/*
 * Exposes a single POST action that hands a QueryDado body to a GrupoPessoasLib, which
 * OnActionExecuting builds for each request from the token that ContextoUtil extracts.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using DraleRio.Models;
using BravaRen;
using JalneVik;
using BraroRel.ResultModels;
using BraroRel.QueryModels;
using SiServCore.Helpers;

namespace SiServCore.Controllers
{
    [Route("api/[controller]")]
    public class GrupoPessoasController : Controller
    {
        private GrupoPessoasLib GrupoPessoasLib;
        public GrupoPessoasController()
        {
        }

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            var token = ContextoUtil.GetToken(this.Request);
            GrupoPessoasLib = new GrupoPessoasLib(token);
            base.OnActionExecuting(context);
        }

        //Aplicar o grupo selecionado em todas as pessoas cadastradas.
        [HttpPost("GetAplicarGrupoPessoas")]
        public ResultadoListaDado GetAplicarGrupoPessoas([FromBody]QueryDado queryDado)
        {
            // Despite the Get prefix, this route accepts only POST, so clients must send the
            // QueryDado as JSON in the request body.
            return GrupoPessoasLib.GetAplicarGrupoPessoas(queryDado);
        }
    }
}
