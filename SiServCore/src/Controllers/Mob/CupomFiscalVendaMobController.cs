/*
 * Forwards the GetCupomFiscalVendaByCaixa search unchanged to a CupomFiscalVendaLibMob, with no
 * caching; the token is only used to build the library and is not kept as a field.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using DraleRio.MobModels.OSMh.Ger;
using SiServCore.Helpers;
using JalneVik.Mobile.CupomFiscalVendaMob;

namespace SiServCore.Controllers.Mob
{
    [Route("api/mob/[controller]")]
    public class CupomFiscalVendaMobController : Controller   {
        private CupomFiscalVendaLibMob lib;

        public CupomFiscalVendaMobController(IHttpContextAccessor accessor) {
            string token = ContextoUtil.GetToken(accessor.HttpContext.Request);
            lib = new CupomFiscalVendaLibMob(token);
        }

        [HttpPost("GetCupomFiscalVendaByCaixa")]
        public ResultadoListaDado GetCupomFiscalVendaByCaixa(int tipoBusca, string valor, int idECF, [FromBody]QueryDado queryDado)
        {
            return lib.GetCupomFiscalVendaByCaixa(tipoBusca, valor, idECF, queryDado);
        }          
    }
}
