/*
 * Takes a list of posted records at POST api/AcaoDado/CadLista, hands it to
 * AcaoDadoLib.AtualizarLista and returns its result as is. The library is built anew from the
 * tokenInfo header before each action runs.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using JalneVik;
using SiServCore.Helpers;
using BraroRel.ResultModels;
using BravaRen.PostModels;

namespace SiServCore.Controllers
{
    [Route("api/[controller]")]
    public class AcaoDadoController : Controller
    {
        private JalneVik.AcaoDadoLib AcaoDadoLib;
        
        public AcaoDadoController()
        {
        }

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            String token = ContextoUtil.GetToken(this.Request);
            // Built per request, so no token carries over between calls.
            AcaoDadoLib = new AcaoDadoLib(token);
            base.OnActionExecuting(context);
        }
        
        [HttpPost("CadLista")]
        public ResultadoListaDado Post([FromBody]List<PostDado> lista)
        {
            return AcaoDadoLib.AtualizarLista(lista);
        }
    }
}
