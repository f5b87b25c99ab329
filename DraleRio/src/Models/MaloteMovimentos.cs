/*
 * Row with optional links to DespesasVeiculos and Devices. It owns a set of DuplicatasRecebimento
 * that the constructor creates empty, so callers can add to it without a null check.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class MaloteMovimentos
    {
        public MaloteMovimentos()
        {
            DuplicatasRecebimento = new HashSet<DuplicatasRecebimento>();
        }

        public int IdMaloteMovimentos { get; set; }
        public int? IdDespesasVeiculos { get; set; }
        public int? IdDevices { get; set; }

        public DespesasVeiculos IdDespesasVeiculosNavigation { get; set; }
        public Devices IdDevicesNavigation { get; set; }
        public ICollection<DuplicatasRecebimento> DuplicatasRecebimento { get; set; }
    }
}
