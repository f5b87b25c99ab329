/*
 * Wraps a single dynamic object result with message, colour and error fields, where assigning a
 * non-empty erros also sets comErros.
 */
using System;

namespace BraroRel.ResultModels
{
    public class ResultadoObjDado
    {
        public dynamic objeto { get; set; }
        private String _erros;
        public String erros { get { return _erros; }
            set {
                _erros = value; 
                // This only ever sets comErros to true, so assigning null or empty later leaves an
                // earlier true in place.
                if (!String.IsNullOrEmpty(_erros))
                {
                    comErros = true;
                }
            }
        }
        public dynamic errosObj { get; set; }
        public bool comErros { get; set; }
        public String msg { get; set; }
        public string cor1 { get; set; }
        public string cor2 { get; set; }
    }
}
