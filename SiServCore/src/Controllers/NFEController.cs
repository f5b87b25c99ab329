/*
 * Provides two GET endpoints under api/NFE, backed by an NFELib that is built for each request
 * from the caller's token.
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
    public class NFEController : Controller
    {
        private NFELib NFELib;
        public NFEController()
        {
        }

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            var token = ContextoUtil.GetToken(this.Request);
            NFELib = new NFELib(token);
            base.OnActionExecuting(context);
        }

        /// <summary>
        /// modelo, serie and idEmitente all bind from the query string, for example
        /// ?modelo=a&amp;serie=1&amp;idEmitente=2; missing integers arrive as 0 and a missing
        /// modelo arrives as null.
        /// </summary>
        [HttpGet("GetProximoNumeroNFE")]
        public ResultadoListaDado GetProximoNumeroNFE(string modelo, int serie, int idEmitente)
        {
            // The call goes to GetProximoNumeroNFESevico on the library, while the route keeps the
            // name GetProximoNumeroNFE.
            return NFELib.GetProximoNumeroNFESevico(modelo, serie, idEmitente);
        }

        [HttpGet("GetTemNFEByContingencia")]
        public ResultadoListaDado GetTemNFEByContingencia()
        {
            return NFELib.GetTemNFEByContingencia();
        }
    }
}
