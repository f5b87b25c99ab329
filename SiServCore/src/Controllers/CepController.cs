/*
 * Forwards the query in the body of POST api/Cep/GetCep to CepLib.GetCep and returns its result.
 * OnActionExecuting creates CepLib from the request's tokenInfo header before each action, so
 * GetCep never reads an unset field.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using JalneVik;
using SiServCore.Helpers;
using BraroRel.QueryModels;
using BraroRel.ResultModels;

namespace SiServCore.Controllers
{
    [Route("api/[controller]")]
    public class CepController : Controller
    {
        private JalneVik.CepLib CepLib;
        
        public CepController()
        {
        }

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            String token = ContextoUtil.GetToken(this.Request);
            CepLib = new JalneVik.CepLib( token);
            base.OnActionExecuting(context);
        }
        
        [HttpPost("GetCep")]
        public ResultadoListaDado GetCep([FromBody]QueryDado queryDado)
        {
            return CepLib.GetCep(queryDado);
        }
    }
}
