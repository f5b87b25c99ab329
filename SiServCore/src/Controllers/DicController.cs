/*
 * Exposes lookup endpoints under api/Dic, and each one forwards a single request value to a DicLib
 * instance and returns that instance's result unchanged. For every request, OnActionExecuting
 * reads the caller's token from the request and builds a new DicLib with it, so each action works
 * only through that per-request instance. Most actions are GETs that take an md5 value from the
 * query string and pass it straight on. The two POST actions take JSON bodies, one for bulk
 * updates and one for multi-lookup queries.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using DraleRio.Models;
using BravaRen;
using JalneVik;
using BraroRel.ResultModels;
using SiServCore.Helpers;
using BravaRen.PostModels;
using BravaRen.DicModels;

namespace SiServCore.Controllers
{
    /// <summary>
    /// The [controller] token becomes "Dic", so a GET to api/Dic/GetUf?md5=x reaches GetUf and then
    /// calls DicLib.GetUf("x").
    /// </summary>
    [Route("api/[controller]")]
    public class DicController : Controller
    {
        /// <summary>
        /// Null until OnActionExecuting assigns it, and every action dereferences it, so it must be
        /// set before any action body runs.
        /// </summary>
        private DicLib DicLib;
        /// <summary>
        /// The token is read from this.Request before each action runs, once the framework has
        /// attached the request context.
        /// </summary>
        public DicController()
        {
        }

        /// <summary>
        /// MVC creates a new controller for each request by default, so each request gets its own
        /// DicLib tied to that request's token; the library is built here before
        /// base.OnActionExecuting is called.
        /// </summary>
        public override void OnActionExecuting(ActionExecutingContext context)
        {
            // ContextoUtil.GetToken receives the whole HttpRequest, so where the token is taken
            // from is decided there, not in this controller.
            var token = ContextoUtil.GetToken(this.Request);
            DicLib = new DicLib(token);
            base.OnActionExecuting(context);
        }

        //Post Lista
        [HttpPost("CadLista")]
        public ResultadoListaDado Post([FromBody]List<PostDado> lista)
        {
            // The list is bound from the JSON body, and no model-state check is made here, so
            // whatever the binder produces goes to AtualizarLista as is.
            return DicLib.AtualizarLista(lista);
        }

        /// <summary>
        /// POST lets the QueryMultiDicDado travel as a JSON body, and the result type here is
        /// ResultadoMultiDicDado rather than the ResultadoListaDado used by every other action.
        /// </summary>
        [HttpPost("GetMultiDic")]
        public ResultadoMultiDicDado GetMultiDicDado([FromBody]QueryMultiDicDado queryDado)
        {
            return DicLib.GetMultiDicDado(queryDado);
        }

        [HttpGet("GetNaturezaOperacaoNFE")]
        public ResultadoListaDado GetNaturezaOperacaoNFE(string md5)
        {
            // md5 binds by name from the query string; if it is absent, the parameter is null and
            // is passed on unchanged.
            return DicLib.GetNaturezaOperacaoNfe(md5);
        }

        /// <summary>
        /// Every GET lookup from here on follows the shape of GetNaturezaOperacaoNFE: the route
        /// segment names the action, md5 comes from the query string, and the DicLib result is
        /// returned without change.
        /// </summary>
        [HttpGet("GetECF")]
        public ResultadoListaDado GetECF(string md5)
        {
            return DicLib.GetEcf(md5);
        }

        [HttpGet("GetFormaPagamento")]
        public ResultadoListaDado GetFormaPagamento(string md5)
        {
            return DicLib.GetFormaPagamento(md5);
        }

        [HttpGet("GetParametrosGerais")]
        public ResultadoListaDado GetParametrosGerais(string md5)
        {
            return DicLib.GetParametrosGerais(md5);
        }

        [HttpGet("GetCategoriaPagamento")]
        public ResultadoListaDado GetCategoriaPagamento(string md5)
        {
            return DicLib.GetCategoriaPagamento(md5);
        }

        [HttpGet("GetSituacaoTributariaIpi")]
        public ResultadoListaDado GetSituacaoTributariaIpi(string md5)
        {
            return DicLib.GetSituacaoTributariaIpi(md5);
        }

        [HttpGet("GetTipoProduto")]
        public ResultadoListaDado GetTipoProduto(string md5)
        {
            return DicLib.GetTipoProduto(md5);
        }

        [HttpGet("GetTributacaoIssqn")]
        public ResultadoListaDado GetTributacaoIssqn(string md5)
        {
            return DicLib.GetTributacaoIssqn(md5);
        }

        [HttpGet("GetMotivoDesoneracaoIcms")]
        public ResultadoListaDado GetMotivoDesoneracaoIcms(string md5)
        {
            return DicLib.GetMotivoDesoneracaoIcms(md5);
        }

        [HttpGet("GetModalidadeBaseCalculoIcms")]
        public ResultadoListaDado GetModalidadeBaseCalculoIcms(string md5)
        {
            return DicLib.GetModalidadeBaseCalculoIcms(md5);
        }

        [HttpGet("GetUf")]
        public ResultadoListaDado GetUf(string md5)
        {
            return DicLib.GetUf(md5);
        }

        [HttpGet("GetRegimeTributarioProd")]
        public ResultadoListaDado GetRegimeTributarioProd(string md5)
        {
            return DicLib.GetRegimeTributarioProd(md5);
        }

        [HttpGet("GetFinalidadeProdutos")]
        public ResultadoListaDado GetFinalidadeProdutos(string md5)
        {
            return DicLib.GetFinalidadeProdutos(md5);
        }

        [HttpGet("GetGarantiasProd")]
        public ResultadoListaDado GetGarantiasProd(string md5)
        {
            return DicLib.GetGarantiasProd(md5);
        }

        [HttpGet("GetRegimeTributario")]
        public ResultadoListaDado GetRegimeTributario(string md5)
        {
            return DicLib.GetRegimeTributario(md5);
        }

        [HttpGet("GetEstadoCivil")]
        public ResultadoListaDado GetEstadoCivil(string md5)
        {
            return DicLib.GetEstadoCivil(md5);
        }

        [HttpGet("GetSexo")]
        public ResultadoListaDado GetSexo(string md5)
        {
            return DicLib.GetSexo(md5);
        }

        [HttpGet("GetSituacao")]
        public ResultadoListaDado GetSituacao(string md5)
        {
            return DicLib.GetSituacao(md5);
        }

        [HttpGet("GetGruposPessoa")]
        public ResultadoListaDado GetGruposPessoa(string md5)
        {
            return DicLib.GetGruposPessoa(md5);
        }

        [HttpGet("GetSetores")]
        public ResultadoListaDado GetSetores(string md5)
        {
            return DicLib.GetSetores(md5);
        }

        /// <summary>
        /// The URL segment is GetTipoIe, taken from the route template, while the C# method is
        /// named GetTipoIes; clients must use the route name.
        /// </summary>
        [HttpGet("GetTipoIe")]
        public ResultadoListaDado GetTipoIes(string md5)
        {
            return DicLib.GetTipoIe(md5);
        }

        [HttpGet("GetPaises")]
        public ResultadoListaDado GetPaises(string md5)
        {
            return DicLib.GetPaises(md5);
        }

        [HttpGet("GetTipoDevolucoes")]
        public ResultadoListaDado GetTipoDevolucoes(string md5)
        {
            return DicLib.GetTipoDevolucoes(md5);
        }

        [HttpGet("GetRacas")]
        public ResultadoListaDado GetRacas(string md5)
        {
            return DicLib.GetRacas(md5);
        }

        [HttpGet("GetTipoEventosAnimais")]
        public ResultadoListaDado GetTipoEventosAnimais(string md5)
        {
            return DicLib.GetTipoEventosAnimais(md5);
        }

        [HttpGet("GetUsuario")]
        public ResultadoListaDado GetUsuario(string md5)
        {
            return DicLib.GetUsuario(md5);
        }
    }
}
