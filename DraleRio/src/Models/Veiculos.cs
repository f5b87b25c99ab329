/*
 * Row with only its key, listing DespesasVeiculos and DuplicatasNfe rows in two sets that the
 * constructor creates empty.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class Veiculos
    {
        public Veiculos()
        {
            DespesasVeiculos = new HashSet<DespesasVeiculos>();
            DuplicatasNfe = new HashSet<DuplicatasNfe>();
        }

        public int IdVeiculos { get; set; }

        public ICollection<DespesasVeiculos> DespesasVeiculos { get; set; }
        public ICollection<DuplicatasNfe> DuplicatasNfe { get; set; }
    }
}
