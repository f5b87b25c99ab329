/*
 * Serves api/Usuario: a user list, lookup by name, login and password change. OnActionExecuting
 * builds a UsuarioLib from the request token before each action, including login. Two actions take
 * a QueryDado body; the other two bind a Usuario object from the body.
 */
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
    public class UsuarioController : Controller
    {
        #region Declaracoes
        UsuarioLib UsuarioLib;
        #endregion

        #region Construtor
        public UsuarioController()
        {
        }

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            // The token is read even for GetLogin. What GetToken returns when the request carries
            // none depends on ContextoUtil.
            var token = ContextoUtil.GetToken(this.Request);
            UsuarioLib = new UsuarioLib(token);
            base.OnActionExecuting(context);
        }
        #endregion

        #region Funcoes
        // POST api/Usuario/GetUsuario
        [HttpPost("GetUsuario")]
        public ResultadoListaDado GetUsuario([FromBody] QueryDado queryDado)
        {
            // The route is GetUsuario, but the lib method it calls is GetUsuarios.
            return UsuarioLib.GetUsuarios(queryDado);
        }

        // POST api/Usuario/GetUsuarioByNome
        [HttpPost("GetUsuarioByNome")]
        public ResultadoObjDado GetUsuarioByNome([FromBody] QueryDado queryDado)
        {
            // This returns a single ResultadoObjDado instead of a list.
            return UsuarioLib.GetUsuarioByNome(queryDado);
        }

        // POST api/Usuario/GetLogin
        [HttpPost("GetLogin")]
        public ResultadoObjDado GetLogin([FromBody] Usuario u)
        {
            // The JSON body is bound to a Usuario object, so its property names must match that
            // type.
            return UsuarioLib.GetLogin(u);
        }

        // POST api/Usuario/GetChangeSenha
        [HttpPost("GetChangeSenha")]
        public ResultadoObjDado GetChangeSenha([FromBody] Usuario queryDado)
        {
            // Despite its name, queryDado here is a Usuario bound from the body, not a QueryDado.
            return UsuarioLib.GetChangeSenha(queryDado);
        }
        #endregion
    }
}
