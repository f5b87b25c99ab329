/*
 * Handles person records under api/Pessoa. OnActionExecuting builds a PessoaLib with the request's
 * token, and each action forwards its inputs to one PessoaLib method. Most actions are POSTs
 * carrying a QueryDado JSON body, and the filter and sync actions also read scalar values from the
 * query string alongside that body. CadLista sends a list of PostDado for bulk update, and
 * GetAtualizaAniversarios is the only GET.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using DraleRio.Models;
using BravaRen;
using JalneVik;
using BraroRel.ResultModels;
using BraroRel.QueryModels;
using BravaRen.DicModels;
using SiServCore.Helpers;
using BravaRen.PostModels;

namespace SiServCore.Controllers
{
    /// <summary>
    /// controller de pessoas
    /// </summary>
    [Route("api/[controller]")]
    public class PessoaController : Controller
    {
        /// <summary>
        /// biblioteca de pessoas
        /// </summary>
        private PessoaLib PessoaLib;
        public PessoaController()
        {
        }

        public override void OnActionExecuting(ActionExecutingContext context)
        {
            var token = ContextoUtil.GetToken(this.Request);
            PessoaLib = new PessoaLib(token);
            base.OnActionExecuting(context);
        }

        /// <summary>
        /// recupera as datas de aniversario de pessoas cadastradas
        /// </summary>
        /// <param name="queryDado">parametros</param>
        /// <returns>datas de aniversario</returns>
        [HttpPost("GetPessoaByAniversario")]
        public ResultadoListaDado GetPessoaByAniversario([FromBody]QueryDado queryDado)
        {
            return PessoaLib.GetPessoaByAniversario(queryDado);
        }

        [HttpPost("GetPessoaSinc")]
        public ResultadoListaDado GetPessoaSinc(DateTime data, DateTime dataAgoraRef, [FromBody]QueryDado queryDado)
        {
            // data and dataAgoraRef bind from the query string; a date that is omitted or cannot
            // be parsed arrives as DateTime.MinValue, and the library receives it as an ordinary
            // value.
            return PessoaLib.GetPessoaSinc(data, dataAgoraRef, queryDado);
        }

        [HttpPost("GetPessoasByFiltroCadNew")]
        public ResultadoListaDado GetPessoasByFiltroCadNew(int idParam, string valor, bool lixeira, int tipoBusca, int idSituacao, int idGrupo, int tipoPessoa, [FromBody] QueryDado queryDado)
        {
            // Seven query values come with the body, for example
            // ?idParam=1&valor=abc&lixeira=true&tipoBusca=2&idSituacao=0&idGrupo=0&tipoPessoa=1.
            // Omitted integers arrive as 0, lixeira as false and valor as null, so "not sent"
            // cannot be told apart from zero or false here.
            return PessoaLib.GetPessoasByFiltroCadNew(idParam, valor, lixeira, tipoBusca, idSituacao, idGrupo, tipoPessoa, queryDado);
        }

        //Get Cad
        [HttpPost("GetPessoasByFiltro")]
        public ResultadoListaDado GetPessoasByFiltro(int idParam, string valor, bool lixeira, int tipoBusca, [FromBody] QueryDado queryDado)
        {
            // Uses the same query pattern as GetPessoasByFiltroCadNew but without idSituacao,
            // idGrupo and tipoPessoa.
            return PessoaLib.GetPessoasByFiltro(idParam, valor, lixeira, tipoBusca, queryDado);
        }

        //Post Lista
        [HttpPost("CadLista")]
        public ResultadoListaDado Post([FromBody]List<PostDado> lista)
        {
            return PessoaLib.AtualizarLista(lista);
        }

        [HttpGet("GetAtualizaAniversarios")]
        public ResultadoListaDado GetAtualizaAniversarios()
        {
            // The library receives no arguments beyond the token it was built with.
            return PessoaLib.GetAtualizaAniversarios();
        }

        [HttpPost("GetRemoveSinalizaPessoa")]
        public ResultadoListaDado GetRemoveSinalizaPessoa([FromBody]QueryDado queryDado)
        {
            return PessoaLib.GetRemoveSinalizaPessoa(queryDado);
        }

        //Get Id
        [HttpPost("GetPessoaById")]
        public ResultadoListaDado GetPessoaById([FromBody]QueryDado queryDado)
        {
            return PessoaLib.GetPessoaById(queryDado);
        }

        [HttpPost("GetPessoaByCPF")]
        public ResultadoListaDado GetPessoaByCPF([FromBody]QueryDado queryDado)
        {
            return PessoaLib.GetPessoaByCPF(queryDado);
        }

        [HttpPost("GetPessoaByCNPJ")]
        public ResultadoListaDado GetPessoaByCNPJ([FromBody]QueryDado queryDado)
        {
            return PessoaLib.GetPessoaByCNPJ(queryDado);
        }

        [HttpPost("GetDelEmpresa")]
        public ResultadoListaDado GetDelEmpresa([FromBody]QueryDado queryDado)
        {
            return PessoaLib.GetDelEmpresa(queryDado);
        }
    }
}
