/*
 * Serves api/ProdutosSeriais: a search, a lookup by product and saving a list. A
 * ProdutosSeriaisLib built in OnActionExecuting from the request token handles every call. The
 * search mixes query-string values with a QueryDado body.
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
    public class ProdutosSeriaisController : Controller
    {
        #region Declaracoes
        /// <summary>
        /// This field is assigned per request in OnActionExecuting and is null before that.
        /// </summary>
        ProdutosSeriaisLib ProdutosSeriaisLib;
        #endregion

        #region Construtor
        public ProdutosSeriaisController()
        {
        }

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            var token = ContextoUtil.GetToken(this.Request);
            // A new lib is built with this request's token before the action body runs.
            ProdutosSeriaisLib = new ProdutosSeriaisLib(token);
            base.OnActionExecuting(context);
        }
        #endregion

        #region Funcoes
        // POST api/ProdutosSeriais/GetProdutosSeriaisByBusca
        [HttpPost("GetProdutosSeriaisByBusca")]
        public ResultadoListaDado GetProdutosSeriaisByBusca(string texto, bool disponivel, int idProdutos, [FromBody] QueryDado queryDado)
        {
            // texto, disponivel and idProdutos come from the query string. If disponivel is
            // omitted it binds as false, and idProdutos as 0.
            return ProdutosSeriaisLib.GetProdutosSeriaisByBusca(texto, disponivel, idProdutos, queryDado);
        }

        // POST api/ProdutosSeriais/GetProdutosSeriaisByIdProduto
        [HttpPost("GetProdutosSeriaisByIdProduto")]
        public ResultadoListaDado GetProdutosSeriaisByIdProduto([FromBody] QueryDado queryDado)
        {
            // The product id is read from the QueryDado body.
            return ProdutosSeriaisLib.GetProdutosSeriaisByIdProduto(queryDado);
        }

        // POST api/ProdutosSeriais/CadLista
        [HttpPost("CadLista")]
        public ResultadoListaDado Post([FromBody] List<PostDado> lista)
        {
            // The whole list is handed over in one call, at route CadLista.
            return ProdutosSeriaisLib.AtualizarLista(lista);
        }
        #endregion
    }
}
