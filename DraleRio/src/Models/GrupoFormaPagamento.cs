/*
 * Groups payment forms: each FormaPagamento may point here by IdGrupoFormaPagamento, and the set
 * starts empty.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class GrupoFormaPagamento
    {
        public GrupoFormaPagamento()
        {
            FormaPagamento = new HashSet<FormaPagamento>();
        }

        public int IdGrupoFormaPagamento { get; set; }

        public ICollection<FormaPagamento> FormaPagamento { get; set; }
    }
}
