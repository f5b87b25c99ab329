/*
 * Holds a Dav row: amounts, discount and surcharge values with their type strings, payment
 * settings, flags, and the keys that DadosEntities maps to Pessoa twice, Devices, Ecf,
 * FormaPagamento, SituacoesItens, TipoDav and Funcionarios. The constructor fills ItensDav with an
 * empty HashSet, so items can be added before the row is saved or loaded.
 */
using System;
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class Dav
    {
        public Dav()
        {
            ItensDav = new HashSet<ItensDav>();
        }

        public long IdDav { get; set; }
        public DateTime DataInicioEmissao { get; set; }
        public decimal Subtotal { get; set; }
        public decimal Desconto { get; set; }
        public string TipoDesconto { get; set; }
        public decimal Acrescimo { get; set; }
        public string TipoAcrescimo { get; set; }
        public decimal ValorTotalLiquido { get; set; }
        public decimal CancelamentoAcrescimo { get; set; }
        public string OrdemAplicacao { get; set; }
        public int? IdClientes { get; set; }
        public int? Coo { get; set; }
        public int? IdEcf { get; set; }
        public int? IdVendedor { get; set; }
        /// <summary>
        /// This is the only non-nullable foreign key on Dav. A new Dav starts at 0, so the mapped
        /// relationship expects this to be set to an existing SituacoesItens id.
        /// </summary>
        public int IdSituacoesItens { get; set; }
        public string Observacao { get; set; }
        public int ValidadeDias { get; set; }
        public int? IdTipoDav { get; set; }
        public string Idu { get; set; }
        public string Operador { get; set; }
        public int? IdParceiro { get; set; }
        public bool Validada { get; set; }
        public string Info { get; set; }
        public string EmailMsg { get; set; }
        public int? IdFormaPagamento { get; set; }
        public int? Parcelas { get; set; }
        public string MeioPagamento { get; set; }
        public DateTime? DataReferencia { get; set; }
        /// <summary>
        /// These nullable flags keep null distinct from false, unlike the non-nullable bools here,
        /// which default to false on a new object.
        /// </summary>
        public bool? CapturaData { get; set; }
        public bool? PermiteParcelamento { get; set; }
        public bool CreditoVenda { get; set; }
        public bool GerarCupomFiscal { get; set; }
        /// <summary>
        /// IdTipoContaPessoa and IdConfigTef hold ids, but DadosEntities maps no relationship for
        /// either, so EF treats them as plain columns.
        /// </summary>
        public int? IdTipoContaPessoa { get; set; }
        public bool CreditarOutraOs { get; set; }
        public int? IdConfigTef { get; set; }
        public bool CreditoDevolucao { get; set; }
        public decimal? VTotTrib { get; set; }
        public int? IdDevices { get; set; }
        public bool Bloqueado { get; set; }

        public Pessoa IdClientesNavigation { get; set; }
        public Devices IdDevicesNavigation { get; set; }
        public Ecf IdEcfNavigation { get; set; }
        public FormaPagamento IdFormaPagamentoNavigation { get; set; }
        public Pessoa IdParceiroNavigation { get; set; }
        public SituacoesItens IdSituacoesItensNavigation { get; set; }
        public TipoDav IdTipoDavNavigation { get; set; }
        public Funcionarios IdVendedorNavigation { get; set; }
        public ICollection<ItensDav> ItensDav { get; set; }
    }
}
