using System;
using Microsoft.AspNetCore.Mvc;
using JalneVik;
using SiServCore.Helpers;
using BraroRel.QueryModels;
using BraroRel.ResultModels;

namespace SiServCore.Controllers
{
    [Route("api/[controller]")]
    public class CepController : Controller
    {
        private JalneVik.CepLib CepLib;
        
        public CepController()
        {
            String token = ContextoUtil.GetToken(this.Request);
            CepLib = new JalneVik.CepLib( token);
        }
        
        [HttpPost("GetCep")]
        public ResultadoListaDado GetCep([FromBody]QueryDado queryDado)
        {
            return CepLib.GetCep(queryDado);
        }
    }
}
