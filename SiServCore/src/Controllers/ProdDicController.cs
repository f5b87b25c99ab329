/*
 * Exposes POST endpoints under api/ProdDic for eleven product lookup groups: Departamentos,
 * Categorias, Fabricantes, Tamanhos, Marcas, CategoriaPagamento, ParametrizacaoPreco,
 * UnidadeMedida, SituacoesProdutos, Modelos and Cores. Each group has two actions: a read action
 * that takes a QueryDado from the JSON body, and a CadLista action that takes a List<PostDado>.
 * Both return ResultadoListaDado. Before any action runs, MVC calls OnActionExecuting, which
 * builds a ProdDicLib from the request token. Each action then passes its input to one lib method
 * and returns that result unchanged for MVC to serialize, with no checks or error handling here.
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
    /// <summary>
    /// The [controller] token is the class name minus "Controller", so every route starts with
    /// api/ProdDic, for example api/ProdDic/GetCores. The class has no [ApiController] attribute,
    /// so a body that fails to bind is not rejected with a 400. The action still runs with whatever
    /// was bound, which may be null.
    /// </summary>
    [Route("api/[controller]")]
    public class ProdDicController : Controller
    {
        #region Declaracoes
        /// <summary>
        /// This field stays null until OnActionExecuting assigns it. Calling an action method
        /// directly, for example from a test, without that hook would dereference null. MVC creates
        /// a controller per request by default, so each request gets its own lib.
        /// </summary>
        ProdDicLib ProdDicLib;
        #endregion

        #region Construtor
        /// <summary>
        /// The token is read once per request, before the action runs, and handed to the lib. Every action below reaches the
        /// business layer only through this instance.
        /// </summary>
        public ProdDicController()
        {
        }

        /// <summary>
        /// Controller implements IActionFilter, so MVC calls this override after model binding and
        /// before the action body.
        /// </summary>
        public override void OnActionExecuting(ActionExecutingContext context)
        {
            var token = ContextoUtil.GetToken(this.Request);
            // A new lib is built for each request with that request's token.
            ProdDicLib = new ProdDicLib(token);
            base.OnActionExecuting(context);
        }
        #endregion

        #region Funcoes

        #region Departamentos
        // POST api/ProdDic/GetDepartamentos
        [HttpPost("GetDepartamentos")]
        public ResultadoListaDado GetDepartamentos([FromBody] QueryDado queryDado)
        {
            // Reads use POST so that the QueryDado can travel as JSON in the request body.
            return ProdDicLib.GetDepartamentos(queryDado);
        }

        // POST api/ProdDic/CadListaDept
        [HttpPost("CadListaDept")]
        public ResultadoListaDado PostDept([FromBody] List<PostDado> lista)
        {
            // The C# name PostDept differs from the route CadListaDept. Clients depend only on the
            // attribute template, so renaming the method is harmless, but changing the template
            // breaks callers. The whole list goes to the lib in one call.
            return ProdDicLib.AtualizarListaDept(lista);
        }
        #endregion

        #region Categorias
        // POST api/ProdDic/GetCategorias
        [HttpPost("GetCategorias")]
        public ResultadoListaDado GetCategorias([FromBody] QueryDado queryDado)
        {
            // The queryDado object reaches the lib exactly as bound from the body.
            return ProdDicLib.GetCategorias(queryDado);
        }

        // POST api/ProdDic/CadListaCategorias
        [HttpPost("CadListaCategorias")]
        public ResultadoListaDado PostCategorias([FromBody] List<PostDado> lista)
        {
            // An empty list or null body is passed on unchanged; what happens then is decided by
            // the lib.
            return ProdDicLib.AtualizarListaCategorias(lista);
        }
        #endregion

        #region Fabricantes
        // POST api/ProdDic/GetFabricantes
        [HttpPost("GetFabricantes")]
        public ResultadoListaDado GetFabricantes([FromBody] QueryDado queryDado)
        {
            return ProdDicLib.GetFabricantes(queryDado);
        }

        // POST api/ProdDic/CadListaFabricantes
        [HttpPost("CadListaFabricantes")]
        public ResultadoListaDado PostFabricantes([FromBody] List<PostDado> lista)
        {
            return ProdDicLib.AtualizarListaFabricantes(lista);
        }
        #endregion

        #region Tamanhos
        // POST api/ProdDic/GetTamanhos
        [HttpPost("GetTamanhos")]
        public ResultadoListaDado GetTamanhos([FromBody] QueryDado queryDado)
        {
            return ProdDicLib.GetTamanhos(queryDado);
        }

        // POST api/ProdDic/CadListaTamanhos
        [HttpPost("CadListaTamanhos")]
        public ResultadoListaDado PostTamanhos([FromBody] List<PostDado> lista)
        {
            return ProdDicLib.AtualizarListaTamanhos(lista);
        }
        #endregion

        #region Marcas
        // POST api/ProdDic/GetMarcas
        [HttpPost("GetMarcas")]
        public ResultadoListaDado GetMarcas([FromBody] QueryDado queryDado)
        {
            return ProdDicLib.GetMarcas(queryDado);
        }

        // POST api/ProdDic/CadListaMarcas
        [HttpPost("CadListaMarcas")]
        public ResultadoListaDado PostMarcas([FromBody] List<PostDado> lista)
        {
            return ProdDicLib.AtualizarListaMarcas(lista);
        }
        #endregion

        #region CategoriaPagamento
        // POST api/ProdDic/GetCategoriaPagamento
        [HttpPost("GetCategoriaPagamento")]
        public ResultadoListaDado GetCategoriaPagamento([FromBody] QueryDado queryDado)
        {
            // Here the route segment and the C# method name match, unlike the Dept pair.
            return ProdDicLib.GetCategoriaPagamento(queryDado);
        }

        // POST api/ProdDic/CadListaCategoriaPagamento
        [HttpPost("CadListaCategoriaPagamento")]
        public ResultadoListaDado PostCategoriaPagamento([FromBody] List<PostDado> lista)
        {
            return ProdDicLib.AtualizarListaCategoriaPagamento(lista);
        }
        #endregion

        #region ParametrizacaoPreco
        // POST api/ProdDic/GetParametrizacaoPreco
        [HttpPost("GetParametrizacaoPreco")]
        public ResultadoListaDado GetParametrizacaoPreco([FromBody] QueryDado queryDado)
        {
            return ProdDicLib.GetParametrizacaoPreco(queryDado);
        }

        // POST api/ProdDic/CadListaParametrizacaoPreco
        [HttpPost("CadListaParametrizacaoPreco")]
        public ResultadoListaDado PostParametrizacaoPreco([FromBody] List<PostDado> lista)
        {
            // The save endpoints in this class all return the list result type, not a single
            // object.
            return ProdDicLib.AtualizarListaParametrizacaoPreco(lista);
        }
        #endregion

        #region UnidadeMedida
        // POST api/ProdDic/GetUnidadeMedida
        [HttpPost("GetUnidadeMedida")]
        public ResultadoListaDado GetUnidadeMedida([FromBody] QueryDado queryDado)
        {
            return ProdDicLib.GetUnidadeMedida(queryDado);
        }

        // POST api/ProdDic/CadListaUnidadeMedida
        [HttpPost("CadListaUnidadeMedida")]
        public ResultadoListaDado PostUnidadeMedida([FromBody] List<PostDado> lista)
        {
            return ProdDicLib.AtualizarListaUnidadeMedida(lista);
        }
        #endregion

        #region SituacoesProdutos
        // POST api/ProdDic/GetSituacoesProdutos
        [HttpPost("GetSituacoesProdutos")]
        public ResultadoListaDado GetSituacoesProdutos([FromBody] QueryDado queryDado)
        {
            return ProdDicLib.GetSituacoesProdutos(queryDado);
        }

        // POST api/ProdDic/CadListaSituacoesProdutos
        [HttpPost("CadListaSituacoesProdutos")]
        public ResultadoListaDado PostSituacoesProdutos([FromBody] List<PostDado> lista)
        {
            return ProdDicLib.AtualizarListaSituacoesProdutos(lista);
        }
        #endregion

        #region Modelos
        // POST api/ProdDic/GetModelos
        [HttpPost("GetModelos")]
        public ResultadoListaDado GetModelos([FromBody] QueryDado queryDado)
        {
            return ProdDicLib.GetModelos(queryDado);
        }

        // POST api/ProdDic/CadListaModelos
        [HttpPost("CadListaModelos")]
        public ResultadoListaDado PostModelos([FromBody] List<PostDado> lista)
        {
            return ProdDicLib.AtualizarListaModelos(lista);
        }
        #endregion

        #region Cores
        // POST api/ProdDic/GetCores
        [HttpPost("GetCores")]
        public ResultadoListaDado GetCores([FromBody] QueryDado queryDado)
        {
            // The same read-then-save pair is repeated for each group. Adding a group means adding
            // two actions and the matching lib methods.
            return ProdDicLib.GetCores(queryDado);
        }

        // POST api/ProdDic/CadListaCores
        [HttpPost("CadListaCores")]
        public ResultadoListaDado PostCores([FromBody] List<PostDado> lista)
        {
            // This is the last route of the class: POST api/ProdDic/CadListaCores.
            return ProdDicLib.AtualizarListaCores(lista);
        }
        #endregion
        #endregion
    }
}
