/*
 * Sends notifications for upload, download, MudaProjeto and MudaObra events coming from mobile
 * clients. Each action first clears the notificacoes cache group for the request's token, then
 * waits synchronously for the matching asynchronous NotificacoesLibMob call and returns its
 * result.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using BraroRel.ResultModels;
using BraroRel.QueryModels;
using SiServCore.Helpers;
using System.Net.Http;
using Microsoft.Extensions.Options;
using JalneVik.Mobile.Ger;

namespace SiServCore.Controllers.Mob
{
    [Route("api/mob/[controller]")]
    public class NotificacoesMobController : Controller
    {
        private IOptions<ConfigSettings> config;
        private NotificacoesLibMob lib;
        private string token;
        public NotificacoesMobController(IHttpContextAccessor accessor,  
               IOptions<ConfigSettings> _config)
        {
            config = _config;
            this.token = ContextoUtil.GetToken(accessor.HttpContext.Request);
            lib = new NotificacoesLibMob(token);
        }

        [HttpPost("EnviarNotificacaoUpload")]
        public ResultadoObjDado EnviarNotificacaoUpload([FromBody] QueryDado qd)
        {
            // Clearing comes before sending, so cached notification data under this token is
            // rebuilt afterwards; .Result blocks the request thread until the task finishes and
            // surfaces any failure as an AggregateException.
            CacheUtil.Delete(token,"notificacoes");
            return lib.EnviarNotificacaoUpload(qd).Result;
        }

        [HttpPost("EnviarNotificacaoMudaProjeto")]
        public ResultadoObjDado EnviarNotificacaoMudaProjeto([FromBody] QueryDado qd)
        {
            CacheUtil.Delete(token,"notificacoes");
            return lib.EnviarNotificacaoMudaProjeto(qd).Result;
        }

        [HttpPost("EnviarNotificacaoMudaObra")]
        public ResultadoObjDado EnviarNotificacaoMudaObra([FromBody] QueryDado qd)
        {
            CacheUtil.Delete(token,"notificacoes");
            return lib.EnviarNotificacaoMudaObra(qd).Result;
        }

        [HttpPost("EnviarNotificacaoDownload")]
        public ResultadoObjDado EnviarNotificacaoDownload([FromBody] QueryDado qd)
        {
             CacheUtil.Delete(token,"notificacoes");
            return lib.EnviarNotificacaoDownload(qd).Result;
        }
     

    }
}
