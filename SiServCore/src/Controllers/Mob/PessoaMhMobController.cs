/*
 * Handles people at api/mob/PessoaMhMob: insert, update, password update, delete and three reads.
 * Each request builds PessoaMhLibMob from the request token. The reads are cached under "pessoa",
 * and the insert, update and delete clear that group before calling the lib.
 * OSMhAdmMobController.GetPessoasOS and DeletePessoasOS use the same group.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;

using JalneVik;
using BrameTia;
using DraleRio;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using JalneVik.Mobile.OSMh;
using DraleRio.MobModels.OSMh;
using SiServCore.Helpers;

namespace SiServCore.Controllers.Mob
{
    [Route("api/mob/[controller]")]
    public class PessoaMhMobController : Controller
    {
        private PessoaMhLibMob lib;
        private string token;
        public PessoaMhMobController(IHttpContextAccessor accessor)
        {
            // Set once per request and used both for the lib and for every CacheUtil call.
            token = ContextoUtil.GetToken(accessor.HttpContext.Request);
            lib = new PessoaMhLibMob(token);
        }


        [HttpPost]
        [Route("InsertPessoaMh")]
        public ResultadoObjDado InsertPessoaMh([FromBody] PessoaMhMob pessoaCad)
        {
            // Cleared before the insert, so GetSelPessoa and the by-id reads go back to the lib
            // afterwards.
            CacheUtil.Delete(token, "pessoa");
            return lib.InsertPessoaMh(pessoaCad);
        }

        [HttpPost]
        [Route("UpdatePessoaMh")]
        public ResultadoObjDado UpdatePessoaMh([FromBody] PessoaMhMob pessoaCad)
        {
            CacheUtil.Delete(token, "pessoa");
            return lib.UpdatePessoaMh(pessoaCad);
        }
        [HttpPost]
        [Route("UpdateSenhaPessoaMh")]
        public ResultadoObjDado UpdateSenhaPessoaMh([FromBody] PessoaMhMob pessoaCad)
        {
            // Goes to the lib without clearing any cache group.
            return lib.UpdateSenhaPessoaMh(pessoaCad);
        }
        [HttpPost]
        [Route("GetSelPessoa")]
        public ResultadoListaDado GetSelPessoa([FromBody] QueryDado qd)
        {
            return CacheUtil.GetLista(token, "pessoa",CacheUtil.GetNomeMetodo(), qd, lib.GetSelPessoa);
        }
        [HttpPost]
        [Route("DeletePessoa")]
        public ResultadoObjDado DeletePessoa([FromBody] QueryDado qd)
        {
            CacheUtil.Delete(token, "pessoa");
            return lib.DeletePessoa(qd);
        }
        [HttpPost]
        [Route("GetPessoaByIdOS")]
        public ResultadoObjDado GetPessoaByIdOS([FromBody] QueryDado qd)
        {
            // Cached in "pessoa" like GetPessoaById below, so any person write here clears both.
            return CacheUtil.GetObj(token, "pessoa", CacheUtil.GetNomeMetodo(), qd, lib.GetPessoaByIdOS);
        }        
        [HttpPost]
        [Route("GetPessoaById")]
        public ResultadoObjDado GetPessoaById([FromBody] QueryDado qd)
        {
            return CacheUtil.GetObj(token, "pessoa", CacheUtil.GetNomeMetodo(), qd, lib.GetPessoaById);
        }
    }
}
