/*
 * Links an employee row to its Pessoa and lists the receipts and Dav rows that refer to this
 * employee.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class Funcionarios
    {
        public Funcionarios()
        {
            // Both sets start empty, so sales can be attached before loading.
            CupomFiscalVenda = new HashSet<CupomFiscalVenda>();
            Dav = new HashSet<Dav>();
        }

        public int IdFuncionarios { get; set; }
        public bool Vendedor { get; set; }

        public Pessoa IdFuncionariosNavigation { get; set; }
        public ICollection<CupomFiscalVenda> CupomFiscalVenda { get; set; }
        public ICollection<Dav> Dav { get; set; }
    }
}
