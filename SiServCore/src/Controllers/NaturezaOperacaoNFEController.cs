/*
 * Returns NaturezaOperacaoNfe entries through one parameterless GET at
 * api/NaturezaOperacaoNFE/GetNaturezaOperacaoNFE, using a NaturezaOperacaoNfeLib built for each
 * request from the caller's token.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using DraleRio.Models;
using BravaRen;
using JalneVik;
using BraroRel.ResultModels;
using SiServCore.Helpers;

namespace SiServCore.Controllers
{
    [Route("api/[controller]")]
    public class NaturezaOperacaoNFEController : Controller
    {
        private NaturezaOperacaoNfeLib NaturezaOperacaoNFELib;
        public NaturezaOperacaoNFEController()
        {
        }

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            var token = ContextoUtil.GetToken(this.Request);
            NaturezaOperacaoNFELib = new NaturezaOperacaoNfeLib(token);
            base.OnActionExecuting(context);
        }

        //Lista de NaturezaOperacaoNFE
        [HttpGet("GetNaturezaOperacaoNFE")]
        public ResultadoListaDado GetNaturezaOperacaoNFE()
        {
            // Unlike the DicController action with the same route name, this one takes no md5
            // value and passes no arguments to the library.
            return NaturezaOperacaoNFELib.GetNaturezaOperacaoNfe();
        }
    }
}
