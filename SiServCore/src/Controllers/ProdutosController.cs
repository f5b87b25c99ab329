/*
 * Serves api/Produtos, the widest product API, covering saving, lookups by id or code, supplier
 * links, stock, change history, filtering, sync and autocomplete. OnActionExecuting builds a
 * ProdutosLib from the request token before each action, and every action forwards to the lib
 * method of the same or a close name. Many actions mix inputs: simple values bound from the query
 * string, plus a QueryDado from the JSON body. Three actions are GETs and take every input from
 * the query string. Results are ResultadoListaDado for lists or ResultadoObjDado for single
 * objects, serialized by MVC as returned.
 */
using System;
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
    /// <summary>
    /// The base path resolves to api/Produtos. Without [ApiController], binding failures do not
    /// stop an action; any parameter that failed to bind keeps its default.
    /// </summary>
    [Route("api/[controller]")]
    public class ProdutosController : Controller
    {
        #region Declaracoes
        /// <summary>
        /// One lib per controller instance, built with the token taken before the action runs.
        /// </summary>
        ProdutosLib ProdutosLib;
        #endregion

        #region Construtor
        public ProdutosController()
        {
        }

        /// <summary>
        /// This runs after binding and before each action, so the lib exists for every action
        /// below.
        /// </summary>
        public override void OnActionExecuting(ActionExecutingContext context)
        {
            var token = ContextoUtil.GetToken(this.Request);
            ProdutosLib = new ProdutosLib(token);
            base.OnActionExecuting(context);
        }
        #endregion

        #region Funcoes
        // POST api/Produtos/CadLista
        [HttpPost("CadLista")]
        public ResultadoListaDado Post([FromBody] List<PostDado> lista)
        {
            // The whole list of PostDado is saved through a single lib call.
            return ProdutosLib.AtualizarLista(lista);
        }

        // POST api/Produtos/GetProdutosById
        [HttpPost("GetProdutosById")]
        public ResultadoObjDado GetProdutosById([FromBody] QueryDado queryDado)
        {
            // Returns ResultadoObjDado, a single-object result, where most actions here return a
            // list.
            return ProdutosLib.GetProdutosById(queryDado);
        }

        // POST api/Produtos/GetProdutosByCod
        [HttpPost("GetProdutosByCod")]
        public ResultadoObjDado GetProdutosByCod([FromBody] QueryDado queryDado)
        {
            return ProdutosLib.GetProdutosByCod(queryDado);
        }

        // POST api/Produtos/GetProdutosByCodigo
        [HttpPost("GetProdutosByCodigo")]
        public ResultadoListaDado GetProdutosByCodigo([FromBody] QueryDado queryDado)
        {
            return ProdutosLib.GetProdutosByCodigo(queryDado);
        }

        // POST api/Produtos/GetProdutosByCodigoEAN
        [HttpPost("GetProdutosByCodigoEAN")]
        public ResultadoListaDado GetProdutosByCodigoEAN([FromBody] QueryDado queryDado)
        {
            return ProdutosLib.GetProdutosByCodigoEAN(queryDado);
        }

        // POST api/Produtos/GetProdForn
        [HttpPost("GetProdForn")]
        public ResultadoListaDado GetProdForn(string codigoForn, int idFornecedor, int idProduto, [FromBody] QueryDado queryDado)
        {
            // For example, POST api/Produtos/GetProdForn?codigoForn=A1&idFornecedor=3&idProduto=7
            // with a QueryDado body. If idProduto is left out, it binds as 0 and codigoForn as
            // null.
            return ProdutosLib.GetProdForn(codigoForn, idFornecedor, idProduto, queryDado);
        }

        // POST api/Produtos/GetItensNFEByProduto
        [HttpPost("GetItensNFEByProduto")]
        public ResultadoListaDado GetItensNFEByProduto(string codigoProdForn, int idFornecedor, [FromBody] QueryDado queryDado)
        {
            return ProdutosLib.GetItensNFEByProduto(codigoProdForn, idFornecedor, queryDado);
        }

        // POST api/Produtos/GetProximoCodigoFornecedor
        [HttpPost("GetProximoCodigoFornecedor")]
        public ResultadoListaDado GetProximoCodigoFornecedor([FromBody] QueryDado queryDado)
        {
            return ProdutosLib.GetProximoCodigoFornecedor(queryDado);
        }

        // POST api/Produtos/GetCodForn
        [HttpPost("GetCodForn")]
        public ResultadoListaDado GetCodForn([FromBody] QueryDado queryDado)
        {
            return ProdutosLib.GetCodForn(queryDado);
        }

        // get api/Produtos/GetProximoCodigoProduto
        [HttpGet("GetProximoCodigoProduto")]
        public ResultadoListaDado GetProximoCodigoProduto()
        {
            // This action has no parameters and no body, so a bare GET reaches the lib.
            return ProdutosLib.GetProximoCodigoProduto();
        }

        // get api/Produtos/GetAtualizaEstoque
        [HttpGet("GetAtualizaEstoque")]
        public ResultadoObjDado GetAtualizaEstoque(int idProduto, bool incrementa, decimal quantidade, string motivo)
        {
            // All four inputs come from the query string, which MVC parses with invariant culture.
            // So quantidade=2.5 binds as 2.5, but quantidade=2,5 fails binding and leaves 0 while
            // the action still runs.
            return ProdutosLib.GetAtualizaEstoque(idProduto, incrementa, quantidade, motivo);
        }

        // POST api/Produtos/GetEstoqueGradeByCodigo
        [HttpPost("GetEstoqueGradeByCodigo")]
        public ResultadoListaDado GetEstoqueGradeByCodigo([FromBody] QueryDado queryDado)
        {
            return ProdutosLib.GetEstoqueGradeByCodigo(queryDado);
        }

        // get api/Produtos/GetProdutosByCodigoEANInfo
        [HttpGet("GetProdutosByCodigoEANInfo")]
        public ResultadoListaDado GetProdutosByCodigoEANInfo(string valor, string codigo)
        {
            // Both strings are taken from the query string, so they need URL encoding.
            return ProdutosLib.GetProdutosByCodigoEANInfo(valor, codigo);
        }

        // POST api/Produtos/GetProdutosHistMudancaByIdProdBusca
        [HttpPost("GetProdutosHistMudancaByIdProdBusca")]
        public ResultadoListaDado GetProdutosHistMudancaByIdProdBusca(int idProd, int tipo, int modo, [FromBody] QueryDado queryDado)
        {
            // Query names match without regard to case, so idprod binds to idProd.
            return ProdutosLib.GetProdutosHistMudancaByIdProdBusca(idProd, tipo, modo, queryDado);
        }

        // POST api/Produtos/GetByFiltro
        [HttpPost("GetByFiltro")]
        public ResultadoListaDado GetByFiltro(int idParam, string valor, int idSituacao, int idDepartamento, int idCategoria, string codigoNCM, int idFiltros, int idFornecedor, [FromBody] QueryDado queryDado)
        {
            // Eight filters come from the query string. An omitted int arrives as 0 and an omitted
            // string as null; how the lib reads 0 or null is not decided here.
            return ProdutosLib.GetByFiltro(idParam, valor, idSituacao, idDepartamento, idCategoria, codigoNCM, idFiltros, idFornecedor, queryDado);
        }

        // POST api/Produtos/GetProdutosSinc
        [HttpPost("GetProdutosSinc")]
        public ResultadoListaDado GetProdutosSinc(DateTime data, DateTime dataAgoraRef, [FromBody] QueryDado queryDado)
        {
            // Both DateTime values are parsed from the query string with invariant culture.
            return ProdutosLib.GetProdutosSinc(data, dataAgoraRef, queryDado);
        }

        // POST api/Produtos/GetListaProdutos
        [HttpPost("GetListaProdutos")]
        public ResultadoListaDado GetListaProdutos(string listaProdutos, string listaOrigem, string listaIdsNFE, [FromBody] QueryDado queryDado)
        {
            // The three lists arrive as single strings. Splitting them and reading their format is
            // left to the lib.
            return ProdutosLib.GetListaProdutos(listaProdutos, listaOrigem, listaIdsNFE, queryDado);
        }

        // POST api/Produtos/GetListaProdutosByNFe
        [HttpPost("GetListaProdutosByNFe")]
        public ResultadoListaDado GetListaProdutosByNFe(string listaNFe, [FromBody] QueryDado queryDado)
        {
            return ProdutosLib.GetListaProdutosByNFe(listaNFe, queryDado);
        }

        // POST api/Produtos/GetProdutosByFiltroAutoComplete
        [HttpPost("GetProdutosByFiltroAutoComplete")]
        public ResultadoListaDado GetProdutosByFiltroAutoComplete(int IdParam, string valor, bool lixeira, [FromBody] QueryDado queryDado)
        {
            // The capitalised IdParam still binds from idParam, since binding ignores case.
            return ProdutosLib.GetProdutosByFiltroAutoComplete(IdParam, valor, lixeira, queryDado);
        }

        // POST api/Produtos/GetProdutosFornByFiltroAutoComplete
        [HttpPost("GetProdutosFornByFiltroAutoComplete")]
        public ResultadoListaDado GetProdutosFornByFiltroAutoComplete(int IdParam, string valor, int idFornecedor, bool lixeira, [FromBody] QueryDado queryDado)
        {
            // This works like the action above but adds idFornecedor from the query string.
            return ProdutosLib.GetProdutosFornByFiltroAutoComplete(IdParam, valor, idFornecedor, lixeira, queryDado);
        }

        // POST api/Produtos/GetProdutosGradeByCodigoPai
        [HttpPost("GetProdutosGradeByCodigoPai")]
        public ResultadoListaDado GetProdutosGradeByCodigoPai([FromBody] QueryDado queryDado)
        {
            // The parent code arrives inside the QueryDado body, not as a query value.
            return ProdutosLib.GetProdutosGradeByCodigoPai(queryDado);
        }
        #endregion
    }
}
