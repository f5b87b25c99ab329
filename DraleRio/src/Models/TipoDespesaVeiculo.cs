/*
 * Type row with only its key and its DespesasVeiculos rows, in a set created empty.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class TipoDespesaVeiculo
    {
        public TipoDespesaVeiculo()
        {
            DespesasVeiculos = new HashSet<DespesasVeiculos>();
        }

        public int IdTipoDespesaVeiculo { get; set; }

        public ICollection<DespesasVeiculos> DespesasVeiculos { get; set; }
    }
}
