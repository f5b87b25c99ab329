/*
 * Describes a payment form with its Ecf text and an active flag, optionally tied to a group, a Tef
 * setup and a client account type, and lists the Dav rows that use it.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class FormaPagamento
    {
        public FormaPagamento()
        {
            Dav = new HashSet<Dav>();
        }

        public int IdFormaPagamento { get; set; }
        public string Descricao { get; set; }
        public string DescricaoPagEcf { get; set; }
        public bool Ativo { get; set; }
        /// <summary>
        /// All three links are nullable ints, so each matching navigation may be null.
        /// </summary>
        public int? IdConfigTef { get; set; }
        public int? IdGrupoFormaPagamento { get; set; }
        public int? IdTipoContaCliente { get; set; }

        public ConfigTef IdConfigTefNavigation { get; set; }
        public GrupoFormaPagamento IdGrupoFormaPagamentoNavigation { get; set; }
        public TipoContaCliente IdTipoContaClienteNavigation { get; set; }
        public ICollection<Dav> Dav { get; set; }
    }
}
