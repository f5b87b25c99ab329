/*
 * Holds a Devolucoes row: totals, notes, dates, flags, audit strings, and keys to three Pessoa
 * roles (IdCliente, IdFuncionario, IdOperador), Ecf, Devices, SituacoesItens and TipoDevolucoes.
 * Other entities point back at it, so its seven collections start as empty sets.
 */
using System;
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class Devolucoes
    {
        public Devolucoes()
        {
            CupomFiscalVenda = new HashSet<CupomFiscalVenda>();
            DevolucoesProdutos = new HashSet<DevolucoesProdutos>();
            MovimentoContaPessoa = new HashSet<MovimentoContaPessoa>();
            OrdemServico = new HashSet<OrdemServico>();
            OrdemServicoGenerica = new HashSet<OrdemServicoGenerica>();
            PreVendas = new HashSet<PreVendas>();
            ProdutosHistMudanca = new HashSet<ProdutosHistMudanca>();
        }

        public int IdDevolucoes { get; set; }
        public string Idu { get; set; }
        /// <summary>
        /// The three Pessoa keys are nullable and map to separate inverse collections on Pessoa, so
        /// one person can appear in several roles on the same row.
        /// </summary>
        public int? IdCliente { get; set; }
        public int? IdFuncionario { get; set; }
        public int? IdOperador { get; set; }
        public decimal Subtotal { get; set; }
        public decimal TotalLiquido { get; set; }
        public string Observacao { get; set; }
        public decimal TotalCusto { get; set; }
        public int IdSituacoesItens { get; set; }
        public DateTime? Data { get; set; }
        /// <summary>
        /// IntegraContaPessoa is a plain int rather than a bool, so it can hold more than two
        /// values.
        /// </summary>
        public int IntegraContaPessoa { get; set; }
        /// <summary>
        /// IdTipoDevolucoes and IdSituacoesItens are the non-nullable keys, so both must name
        /// existing rows for the mapped relationships to hold.
        /// </summary>
        public int IdTipoDevolucoes { get; set; }
        public int? IdEcf { get; set; }
        /// <summary>
        /// IduVendaVinculada, CooVenda and the two Chave strings are stored values, not mapped
        /// relationships, so EF does not check that they match any other row.
        /// </summary>
        public string IduVendaVinculada { get; set; }
        public DateTime? DataCompra { get; set; }
        public bool DevolucaoForcada { get; set; }
        public string Operador { get; set; }
        public bool GerarBonusDesconto { get; set; }
        public int? CooVenda { get; set; }
        public string ChaveNferef { get; set; }
        public string ChaveNotaDevolucao { get; set; }
        public int? TempoNf { get; set; }
        public string MotivoExclusao { get; set; }
        public int? IdDevices { get; set; }
        public string Audit1 { get; set; }
        public string Audit2 { get; set; }

        public Pessoa IdClienteNavigation { get; set; }
        public Devices IdDevicesNavigation { get; set; }
        public Ecf IdEcfNavigation { get; set; }
        public Pessoa IdFuncionarioNavigation { get; set; }
        public Pessoa IdOperadorNavigation { get; set; }
        public SituacoesItens IdSituacoesItensNavigation { get; set; }
        public TipoDevolucoes IdTipoDevolucoesNavigation { get; set; }
        public ICollection<CupomFiscalVenda> CupomFiscalVenda { get; set; }
        public ICollection<DevolucoesProdutos> DevolucoesProdutos { get; set; }
        public ICollection<MovimentoContaPessoa> MovimentoContaPessoa { get; set; }
        public ICollection<OrdemServico> OrdemServico { get; set; }
        public ICollection<OrdemServicoGenerica> OrdemServicoGenerica { get; set; }
        public ICollection<PreVendas> PreVendas { get; set; }
        public ICollection<ProdutosHistMudanca> ProdutosHistMudanca { get; set; }
    }
}
