/*
 * Exposes POST endpoints under api/mob/LoginMob, for example api/mob/LoginMob/LoginWeb, for mobile
 * login, password recovery, password change, code resend and registration. Each request builds a
 * new controller whose constructor reads the token from the current request and creates one
 * LoginLibMob with that token and the injected S3 client. Every action then passes its body, or in
 * one case a single field of it, to the matching LoginLibMob method and returns that result
 * unchanged. Only CadNovoAnunciante does extra work here, clearing a cached group before
 * delegating.
 */
using System.Net.Http;
using Amazon.S3;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Primitives;
using DraleRio.MobModels.Login;
using JalneVik.Mobile.Login;
using SiServCore.Helpers;
using BraroRel.QueryModels;
using BraroRel.ResultModels;

namespace SiServCore.Controllers.Mob
{
    [Route("api/mob/[controller]")]
    public class LoginMobController : Controller
    {
        /// <summary>
        /// Built once per request in the constructor and shared by all actions; it already carries
        /// the token and S3 client, so actions pass only their bodies.
        /// </summary>
        private LoginLibMob lib;
        private string token;
        private IAmazonS3 S3Client { get; set; }

        public LoginMobController(IHttpContextAccessor accessor,
            IAmazonS3 s3Client)
        {
            S3Client = s3Client;
           // The token is read during construction, before any action runs, so every lib call and
           // the cache key in CadNovoAnunciante use the same token for the whole request.
           this.token =  ContextoUtil.GetToken(accessor.HttpContext.Request);
            lib = new LoginLibMob(this.token,S3Client);

        }

        [HttpPost("LoginMhUsuario")]
        public ResultadoObjDado LoginMhUsuario([FromBody] UsuarioLoginMob u)
        {
            return lib.LoginMhUsuario(u);
        }

        [HttpPost("LoginOS")]
        public ResultadoObjDado LoginOS([FromBody] QueryDado u)
        {
            return lib.LoginOS(u);
        }
        [HttpPost("LoginWeb")]
        public ResultadoObjDado LoginWeb([FromBody] QueryDado u)
        {
            return lib.LoginWeb(u);
        }
        [HttpPost("LoginMhFunc")]
        public ResultadoObjDado LoginMhFunc([FromBody] UsuarioLoginMob u)
        {
            return lib.LoginMhFunc(u);
        }

        /// <summary>
        /// A string parameter bound with FromBody is read from the JSON body, so the client must
        /// send a quoted JSON string rather than an object with an email field.
        /// </summary>
        [HttpPost("RecuperarSenha")]
        public ResultadoObjDado RecuperarSenha([FromBody] string email)
        {
            return lib.RecuperarSenha(email);
        }
        [HttpPost("RecuperarSenhaProf")]
        public ResultadoObjDado RecuperarSenhaProf([FromBody] string email)
        {
            return lib.RecuperarSenhaProf(email);
        }
        [HttpPost("ReenviarCodLib")]
        public ResultadoObjDado ReenviarCodLib([FromBody] string email)
        {
            return lib.ReenviarCodLib(email);
        }

        [HttpPost("AlterarSenha")]
        public ResultadoObjDado AlterarSenha([FromBody] AlterarSenhaMob usuario)
        {
            return lib.AlterarSenha(usuario);
        }
        [HttpPost("AlterarSenhaProf")]
        public ResultadoObjDado AlterarSenhaProf([FromBody] AlterarSenhaMob usuario)
        {
            return lib.AlterarSenhaProf(usuario);
        }

        [HttpPost("CadProfissional")]
        public ResultadoObjDado CadProfissional([FromBody] DraleRio.MobModels.OSMh.CadProfissionalMob usuario)
        {
            return lib.CadProfissional(usuario);
        }
        [HttpPost("LoginProfissional")]
        public ResultadoObjDado LoginProfissional([FromBody] UsuarioLoginMob u)
        {
            return lib.LoginProfissional(u);
        }

        [HttpPost("LoginAnunciante")]
        public ResultadoObjDado LoginAnunciante([FromBody] UsuarioLoginMob u)
        {
            return lib.LoginAnunciante(u);
        }
        [HttpPost("CadNovoAnunciante")]
        public ResultadoObjDado CadNovoAnunciante([FromBody] QueryDado qd)
        {
            // Cached entries in the anunciantes group for this token are dropped before the
            // insert, and the deletion happens even if the registration then fails.
            CacheUtil.Delete(token, "anunciantes");
            return lib.CadNovoAnunciante(qd);
        }
        [HttpPost("RecuperarSenhaAnunciante")]
        public ResultadoObjDado RecuperarSenhaAnunciante([FromBody] QueryDado qd)
        {
            // Only the valor field of the body reaches the lib; a missing body leaves qd null, and
            // this access throws before the lib is called.
            return lib.RecuperarSenhaAnunciante(qd.valor);
        }
        
        [HttpPost("AlterarSenhaAnunciante")]
        public ResultadoObjDado AlterarSenhaAnunciante([FromBody] AlterarSenhaMob usuario)
        {
            return lib.AlterarSenhaAnunciante(usuario);
        
        }

        [HttpPost("ReenviarCodLibProf")]
        public ResultadoObjDado ReenviarCodLibProf([FromBody] string email)
        {
            return lib.ReenviarCodLibProf(email);
        }

        [HttpPost("LoginClienteProf")]
        public ResultadoObjDado LoginClienteProf([FromBody] UsuarioLoginMob u)
        {
            return lib.LoginClienteProf(u);
        }
        [HttpPost("RecuperarSenhaClienteProf")]
        public ResultadoObjDado RecuperarSenhaClienteProf([FromBody] string email)
        {
            return lib.RecuperarSenhaClienteProf(email);
        }
        [HttpPost("AlterarSenhaClienteProf")]
        public ResultadoObjDado AlterarSenhaClienteProf([FromBody] AlterarSenhaMob usuario)
        {
            return lib.AlterarSenhaClienteProf(usuario);
        }
        [HttpPost("ReenviarCodLibClienteProf")]
        public ResultadoObjDado ReenviarCodLibClienteProf([FromBody] string email)
        {
            return lib.ReenviarCodLibClienteProf(email);
        }
    }
}
