/*
 * Lookup row with a Descricao and the Animais rows linked to it, in a set that starts empty.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class Racas
    {
        public Racas()
        {
            Animais = new HashSet<Animais>();
        }

        public int IdRacas { get; set; }
        public string Descricao { get; set; }

        public ICollection<Animais> Animais { get; set; }
    }
}
