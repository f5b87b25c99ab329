using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using JalneVik;
using SiServCore.Helpers;
using BraroRel.ResultModels;
using BravaRen.PostModels;

namespace SiServCore.Controllers
{
    [Route("api/[controller]")]
    public class AcaoDadoController : Controller
    {
        private JalneVik.AcaoDadoLib AcaoDadoLib;
        
        public AcaoDadoController()
        {
            String token = ContextoUtil.GetToken(this.Request);
            AcaoDadoLib = new AcaoDadoLib(token);
        }
        
        [HttpPost("CadLista")]
        public ResultadoListaDado Post([FromBody]List<PostDado> lista)
        {
            return AcaoDadoLib.AtualizarLista(lista);
        }
    }
}
