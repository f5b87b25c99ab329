/*
 * Serves assorted mobile endpoints at api/mob/OutrosMob: order statuses, error logs, news and news
 * groups, images, QR codes, sent-email lists and email or SMS sending. Each request builds
 * OutrosLibMob from the request token and the injected S3 client, and each action passes its input
 * straight to it. Only GetPort and GetNews go through CacheUtil, under the "news" group that
 * UpdateNews and DeleteNews clear before writing. The GET image and QR routes return raw image/jpg
 * files; the POST routes return the JSON result types.
 */
using System.IO;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;

using JalneVik;
using BrameTia;
using BrameTia.NordeVik;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using SiServCore.Helpers;
using JalneVik.Mobile.Outros;
using Amazon.S3;

namespace SiServCore.Controllers.Mob
{
    [Route("api/mob/[controller]")]
    public class OutrosMobController : Controller
    {
        private OutrosLibMob lib;
        private IAmazonS3 S3Client { get; set; }
        private string token;
        public OutrosMobController(IHttpContextAccessor accessor, IAmazonS3 s3cli)
        {
            S3Client = s3cli;
            // Taken from the current request; GetImagemToken can replace it inside the lib with a
            // token from the URL.
            token = ContextoUtil.GetToken(accessor.HttpContext.Request);
            lib = new OutrosLibMob(token, S3Client);
        }

  

        [HttpPost]
        [Route("GetStatusOS")]
        public ResultadoListaDado GetStatusOS([FromBody] QueryDado qd )
        { 
            return lib.GetStatusOS(qd);
        }
        [HttpPost]
        [Route("UpdateStatusOS")]
        public ResultadoListaDado UpdateStatusOS([FromBody] List<StatusOrdemServico> qd )
        { 
            // The whole list of StatusOrdemServico arrives in one body and goes to the lib in one
            // call.
            return lib.UpdateStatusOS(qd);
        }
        [HttpPost]
        [Route("InsertErros")]
        public ResultadoListaDado InsertErros([FromBody] List<LogErrosAlertas> qd )
        { 
            // Error and alert entries come in as a list and are handed over together.
            return lib.InsertErros(qd);
        }

        [HttpPost]
        [Route("GetPort")]
        public ResultadoObjDado GetPort([FromBody] QueryDado qd )
        {
            // GetPort shares the "news" group with GetNews, so the news writes clear it as well.
            return CacheUtil.GetObj(token, "news", CacheUtil.GetNomeMetodo(), qd, lib.GetPort);
        }

        [HttpPost]
        [Route("GetNews")]
        public ResultadoListaDado GetNews([FromBody] QueryDado qd )
        {
            return CacheUtil.GetLista(token, "news",CacheUtil.GetNomeMetodo(), qd, lib.GetNews);
        }
        [HttpPost]
        [Route("UpdateNews")]
        public ResultadoObjDado UpdateNews([FromBody] DraleRio.MobModels.OSMh.NewsMob qd )
        { 
            // Cleared before the update, so both GetNews and GetPort go back to the lib
            // afterwards.
            CacheUtil.Delete(token, "news");
            return lib.UpdateNews(qd);
        }   
        [HttpPost]
        [Route("DeleteNews")]
        public ResultadoObjDado DeleteNews([FromBody] QueryDado qd )
        { 
            CacheUtil.Delete(token, "news");
            return lib.DeleteNews(qd);
        }      
        [HttpPost]
        [Route("GetGruposNews")]
        public ResultadoListaDado GetGruposNews([FromBody] QueryDado qd )
        { 
            // Not cached, unlike GetNews, so group lists come from the lib on every call.
            return lib.GetGruposNews(qd);
        }
        [HttpGet]
        [Route("GetImagem/{resolucao}/{id}")]
        public ActionResult GetImagem(int resolucao, int id)
        {
            var img = lib.GetImagem(resolucao,id);
            // A null image from the lib becomes a 404 instead of an empty file.
            if (img == null)
                return NotFound();
            return File(img, "image/jpg");
        }     
        [HttpGet]
        [Route("GetImagemToken/{resolucao}/{id}/{token}")]
        public ActionResult GetImagem(int resolucao, int id, string token)
        {
            // Has to run before GetImagem so that the lookup uses the URL token.
            lib.SetToken(token);
            var img = lib.GetImagem(resolucao,id);
            if (img == null)
                return NotFound();
            return File(img, "image/jpg");
        }  
        [HttpGet]
        [Route("GetQRCode")]
        public ActionResult GetQRCode(string codigo)
        {
            var img = lib.GetQRCode(codigo);
            return File(img, "image/jpg");
        }      
        [HttpGet]
        [Route("GetQRCodeLogin")]
        public ActionResult GetQRCodeLogin(string rand, string codigo)
        {
            var img = lib.GetQRCodeLogin(rand, codigo);
            return File(img, "image/jpg");
        }                                              
                                           
        [HttpPost]
        [Route("GetEmailsEnviados")]
        public ResultadoListaDado GetEmailsEnviados([FromBody] QueryDado qd)
        { 
            return lib.GetEmailsEnviados(qd);
        } 

        [HttpPost]
        [Route("SendSugestao")]
        public ResultadoObjDado SendSugestao([FromBody] QueryDado qd )
        { 
            return lib.SendSugestao(qd);
        }   
        [HttpPost]
        [Route("SendProj")]
        public ResultadoObjDado SendProj([FromBody] QueryDado qd )
        { 
            return lib.SendProj(qd);
        }        
        [HttpPost]
        [Route("SendSMSProj")]
        public ResultadoObjDado SendSMSProj([FromBody] DraleRio.MobModels.OSMh.EMailSMSMob qd )
        {
            return lib.SendSMSProj(qd);
        }        
        [HttpPost]
        [Route("SendSMSCli")]
        public ResultadoObjDado SendSMSCli([FromBody] DraleRio.MobModels.OSMh.EMailSMSMob qd )
        { 
            return lib.SendSMSCli(qd);
        }                  
    }
}
