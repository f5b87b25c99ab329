/*
 * Offers one GET endpoint, api/FormaPagamento/GetFormaPagamentoByFilter, which passes a filter
 * string to a FormaPagamentoLib created for each request from the caller's token in
 * OnActionExecuting.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using DraleRio.Models;
using BravaRen;
using JalneVik;
using BraroRel.ResultModels;
using SiServCore.Helpers;
using BravaRen.PostModels;

namespace SiServCore.Controllers
{
    [Route("api/[controller]")]
    public class FormaPagamentoController : Controller
    {
        private FormaPagamentoLib FormaPagamentoLib;
        public FormaPagamentoController()
        {
        }

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            var token = ContextoUtil.GetToken(this.Request);
            FormaPagamentoLib = new FormaPagamentoLib(token);
            base.OnActionExecuting(context);
        }

        //Listagem de formas de pagamento por Valor
        [HttpGet("GetFormaPagamentoByFilter")]
        public ResultadoListaDado GetFormaPagamentoByFilter(string valor)
        {
            // valor comes from the query string, so ?valor=cart gives "cart"; when the value is
            // omitted it is null and reaches the library that way.
            return FormaPagamentoLib.GetFormaPagamentoByFilter(valor);
        }

    }
}
