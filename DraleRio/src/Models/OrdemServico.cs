/*
 * Row with optional links to Animais, Devolucoes and Devices, and a DuplicatasRecebimento set that
 * starts empty. OrdemServicoGenerica has the same shape, and ProdutosHistMudanca refers to both
 * only by plain ids.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class OrdemServico
    {
        public OrdemServico()
        {
            DuplicatasRecebimento = new HashSet<DuplicatasRecebimento>();
        }

        public int IdOrdemServico { get; set; }
        public int? IdAnimais { get; set; }
        public int? IdDevolucoes { get; set; }
        public int? IdDevices { get; set; }

        public Animais IdAnimaisNavigation { get; set; }
        public Devices IdDevicesNavigation { get; set; }
        public Devolucoes IdDevolucoesNavigation { get; set; }
        public ICollection<DuplicatasRecebimento> DuplicatasRecebimento { get; set; }
    }
}
