/*
 * Lookup row with Descricao and CorFonte, shared by five kinds of rows: CupomFiscalVenda, Dav,
 * DespesasFuncionarios, DespesasVeiculos and Devolucoes.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class SituacoesItens
    {
        /// <summary>
        /// All five sets start empty here, so callers can add to any of them without a null check.
        /// </summary>
        public SituacoesItens()
        {
            CupomFiscalVenda = new HashSet<CupomFiscalVenda>();
            Dav = new HashSet<Dav>();
            DespesasFuncionarios = new HashSet<DespesasFuncionarios>();
            DespesasVeiculos = new HashSet<DespesasVeiculos>();
            Devolucoes = new HashSet<Devolucoes>();
        }

        public int IdSituacoesItens { get; set; }
        public string Descricao { get; set; }
        public string CorFonte { get; set; }

        public ICollection<CupomFiscalVenda> CupomFiscalVenda { get; set; }
        public ICollection<Dav> Dav { get; set; }
        public ICollection<DespesasFuncionarios> DespesasFuncionarios { get; set; }
        public ICollection<DespesasVeiculos> DespesasVeiculos { get; set; }
        public ICollection<Devolucoes> Devolucoes { get; set; }
    }
}
