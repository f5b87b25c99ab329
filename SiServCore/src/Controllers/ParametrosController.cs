/*
 * Serves parameter, device and start-up data under api/Parametros, and each POST action forwards
 * to a ParametrosLib created for the request from its token. GetParametrosGeraisPadrao and
 * GetInicializacaoDado return a single ResultadoObjDado object rather than a list.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using JalneVik;
using BraroRel.ResultModels;
using BraroRel.QueryModels;
using SiServCore.Helpers;
using BravaRen;

namespace SiServCore.Controllers
{
    [Route("api/[controller]")]
    public class ParametrosController : Controller
    {
        private ParametrosLib ParametrosLib;
        public ParametrosController()
        {
        }

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            // Here the base hook runs before the library is created, the reverse of the other
            // controllers. The library is still assigned before the action body starts, because
            // the action runs only after this method returns.
            base.OnActionExecuting(context);
            var token = ContextoUtil.GetToken(this.Request);
            ParametrosLib = new ParametrosLib(token);
        }

        [HttpPost("GetParametrosGerais")]
        public ResultadoListaDado GetParametrosGerais([FromBody]QueryDado queryDado)
        {
            return ParametrosLib.GetParametrosGerais(queryDado);
        }

        [HttpPost("GetParametrosGeraisPadrao")]
        public ResultadoObjDado GetParametrosGeraisPadrao([FromBody]QueryDado queryDado)
        {
            return ParametrosLib.GetParametrosGeraisPadrao(queryDado);
        }

        /// <summary>
        /// The five machine strings come from the query string and QueryDado comes from the JSON
        /// body, for example POST ?nomeMaquina=a&amp;cpu=b&amp;hd=c&amp;os=d&amp;usuario=e with a
        /// body; any string left out arrives as null.
        /// </summary>
        [HttpPost("GetDevicesInicializar")]
        public ResultadoListaDado GetDevicesInicializar(string nomeMaquina, string cpu, string hd, string os, string usuario, [FromBody]QueryDado queryDado)
        {
            return ParametrosLib.GetDevicesInicializar(nomeMaquina, cpu, hd, os, usuario, queryDado);
        }

        [HttpPost("GetInicializacaoDado")]
        public ResultadoObjDado GetInicializacaoDado([FromBody]QueryDado queryDado)
        {
            return ParametrosLib.GetInicializacaoDado(queryDado);
        }

        [HttpPost("GetMensagemHomeByUser")]
        public ResultadoListaDado GetMensagemHomeByUser([FromBody]QueryDado queryDado)
        {
            return ParametrosLib.GetMensagemHomeByUser(queryDado);
        }
    }
}
