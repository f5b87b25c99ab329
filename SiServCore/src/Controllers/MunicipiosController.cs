/*
 * Answers municipality queries under api/Municipios. OnActionExecuting creates a MunicipiosLib
 * with the request's token, and each of the four POST actions forwards its JSON QueryDado body to
 * the matching library method. The controller adds no logic of its own, so which lookup applies is
 * decided only by the route the client calls.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using DraleRio.Models;
using BravaRen;
using JalneVik;
using BraroRel.ResultModels;
using BraroRel.QueryModels;
using SiServCore.Helpers;
using BravaRen.DicModels;

namespace SiServCore.Controllers
{
    [Route("api/[controller]")]
    public class MunicipiosController : Controller
    {
        private MunicipiosLib MunicipiosLib;
        public MunicipiosController()
        {
        }

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            var token = ContextoUtil.GetToken(this.Request);
            MunicipiosLib = new MunicipiosLib(token);
            base.OnActionExecuting(context);
        }

        /// <summary>
        /// All four actions accept the same QueryDado shape, and the route alone picks which
        /// library method reads it.
        /// </summary>
        [HttpPost("GetMunicipiosByUF")]
        public ResultadoListaDado GetMunicipiosByUF([FromBody]QueryDado queryDado)
        {
            return MunicipiosLib.GetMunicipiosByUF(queryDado);
        }

        [HttpPost("GetMunicipiosByVariasUF")]
        public ResultadoListaDado GetMunicipiosByVariasUF([FromBody]QueryDado queryDado)
        {
            return MunicipiosLib.GetMunicipiosByVariasUF(queryDado);
        }

        [HttpPost("GetMunicipiosByCodigoMunicipio")]
        public ResultadoListaDado GetMunicipiosByCodigoMunicipio([FromBody]QueryDado queryDado)
        {
            return MunicipiosLib.GetMunicipiosByCodigoMunicipio(queryDado);
        }

        [HttpPost("GetMunicipios")]
        public ResultadoListaDado GetMunicipios([FromBody]QueryDado queryDado)
        {
            return MunicipiosLib.GetMunicipios(queryDado);
        }
    }
}
