/*
 * Describes one Carrinhos record: dates, a Finalizado flag, decimal amounts, contact fields and an
 * optional Anunciantes it belongs to, plus the ItensCarrinho lines under it.
 */
using System;
using System.Collections.Generic;

namespace BrameTia.GerModels
{
    public class Carrinhos
    {
        /// <summary>
        /// Starts ItensCarrinho empty rather than null, so lines can be added to a new Carrinhos at
        /// once.
        /// </summary>
        public Carrinhos()
        {
            ItensCarrinho = new HashSet<ItensCarrinho>();
        }

        public int IdCarrinhos { get; set; }
        public DateTime? DataCarrinho { get; set; }
        public DateTime? DataFinalizado { get; set; }
        public bool Finalizado { get; set; }
        /// <summary>
        /// TotItens, Total and Desconto are independent nullable decimals; nothing here computes
        /// one from the others, so callers must keep them consistent.
        /// </summary>
        public decimal? TotItens { get; set; }
        public decimal? Total { get; set; }
        public decimal? Desconto { get; set; }
        public int? IdAnunciantes { get; set; }
        public string Nome { get; set; }
        public string Telefone { get; set; }
        public string Email { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public bool IntegraSiNet { get; set; }
        public string Idu { get; set; }
        public string Numero { get; set; }
        public bool Inativo { get; set; }
        public string TokenCliente { get; set; }

        public virtual Anunciantes IdAnunciantesNavigation { get; set; }
        public virtual ICollection<ItensCarrinho> ItensCarrinho { get; set; }
    }
}
