/*
 * Serves company lookups under api/Empresas by building an EmpresasLib from the request's token in
 * OnActionExecuting and forwarding each GET to it.
 */
using Microsoft.AspNetCore.Mvc;
using DraleRio.Models;
using BravaRen;
using JalneVik;
using BraroRel.ResultModels;
using SiServCore.Helpers;
using BraroRel.QueryModels;
using BravaRen.PostModels;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Filters;

namespace SiServCore.Controllers
{
    [Route("api/[controller]")]
    public class EmpresasController : Controller
    {
        private EmpresasLib EmpresasLib;
        public EmpresasController()
        {
        }

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            var token = ContextoUtil.GetToken(this.Request);
            EmpresasLib = new EmpresasLib(token);
            base.OnActionExecuting(context);
        }

        //Get
        [HttpGet("GetEmpresasById")]
        public ResultadoListaDado GetEmpresasById(int id)
        {

            // id binds from the query string, so api/Empresas/GetEmpresasById?id=5 passes 5; an
            // absent or non-numeric id leaves it at 0.
            return EmpresasLib.GetEmpresasById(id);
        }

        [HttpGet("GetEmpresas")]
        public ResultadoListaDado GetEmpresas()
        {
            return EmpresasLib.GetEmpresas();
        }
         
        //Get Image dos cadastros com foreign key Pessoa
        [HttpGet("GetPessoaImagensByIdPadrao")]
        public ResultadoListaDado GetPessoaImagensByIdPadrao(int id)
        {
            // Takes a plain integer via GET, unlike the PessoaImagensController action with the
            // same route name, which takes a QueryDado body via POST.
            return EmpresasLib.GetPessoaImagensByIdPadrao(id);
        }
    }
}
