/*
 * Reply with an error string, a maximum date and an int response code.
 */
using System;

namespace DraleRio.MyModels
{
   public class RespostaValidacaoAppleGoogleDado
    {
        public string erro { get; set; }
        public DateTime dataMaxima { get; set; }
        public int resposta { get; set; }
    }
}
