/*
 * Holds a configuration that payment forms refer to by IdConfigTef; FormaPagamento starts as an
 * empty set.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class ConfigTef
    {
        public ConfigTef()
        {
            FormaPagamento = new HashSet<FormaPagamento>();
        }

        public int IdConfigTef { get; set; }

        public ICollection<FormaPagamento> FormaPagamento { get; set; }
    }
}
