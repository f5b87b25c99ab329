/*
 * Bundles a list response: ordering, filter and total rows, the items as a dynamic value with
 * their count, error text and error object, plus several string fields. Here comErros is a plain
 * flag, and setting erros does not change it.
 */
using System;
using System.Collections.Generic;

namespace BraroRel.ResultModels
{
    public class ResultadoListaDado
    {
        public List<OrganizarResultDado> organizar { get; set; }
        public List<FiltroResultDado> filtrar { get; set; }
        public List<TotalResultDado> totais { get; set; }
        public dynamic listaItens { get; set; }
        public int totItens { get; set; }
        public String erros { get; set; }
        public dynamic errosObj { get; set; }
        public bool comErros { get; set; }
        public bool errosValidacao { get; set; }
        public String md5 { get; set; }
        public String idProdIos { get; set; }
        public String idProdAndroid { get; set; }
        public String token { get; set; }
    }
}
