/*
 * Plain data holder with an int key, an optional date, a string reference, two int codes and two
 * message strings.
 */
using System;

namespace DraleRio.Models
{
    public class Acao
    {
        public int IdAcao { get; set; }
        public DateTime? DataAcao { get; set; }
        public string IduEntidade { get; set; }
        public int Entidade { get; set; }
        public int Acao1 { get; set; }
        public string Aviso { get; set; }
        public string AvisoErro { get; set; }
    }
}
