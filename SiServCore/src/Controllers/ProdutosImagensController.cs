/*
 * Serves api/ProdutosImagens: saving a list of product images and two reads that take a QueryDado
 * body. OnActionExecuting builds a ProdutosImagensLib from the request token before each action,
 * and each action returns the lib result unchanged.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using BravaRen.PostModels;
using JalneVik;
using DraleRio.MyModels;
using SiServCore.Helpers;

namespace SiServCore.Controllers
{
    [Route("api/[controller]")]
    public class ProdutosImagensController : Controller
    {
        #region Declaracoes
        /// <summary>
        /// This field is null until OnActionExecuting runs, and a new instance is made for each
        /// request.
        /// </summary>
        ProdutosImagensLib ProdutosImagensLib;
        #endregion

        #region Construtor
        public ProdutosImagensController()
        {
        }

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            var token = ContextoUtil.GetToken(this.Request);
            ProdutosImagensLib = new ProdutosImagensLib(token);
            base.OnActionExecuting(context);
        }
        #endregion

        #region Funcoes
        // POST api/ProdutosImagens/CadLista
        [HttpPost("CadLista")]
        public ResultadoListaDado Post([FromBody] List<PostDado> lista)
        {
            // The route is api/ProdutosImagens/CadLista, although the C# method is named Post.
            return ProdutosImagensLib.AtualizarLista(lista);
        }

        // POST api/ProdutosImagens/GetProdutosImagensById
        [HttpPost("GetProdutosImagensById")]
        public ResultadoListaDado GetProdutosImagensById([FromBody] QueryDado queryDado)
        {
            // The id to look up arrives inside the QueryDado body.
            return ProdutosImagensLib.GetProdutosImagensById(queryDado);
        }

        // POST api/ProdutosImagens/GetProdutosImagensByIdPadrao
        [HttpPost("GetProdutosImagensByIdPadrao")]
        public ResultadoListaDado GetProdutosImagensByIdPadrao([FromBody] QueryDado queryDado)
        {
            // Both reads share the same body shape and the same list result type.
            return ProdutosImagensLib.GetProdutosImagensByIdPadrao(queryDado);
        }
        #endregion
    }
}
