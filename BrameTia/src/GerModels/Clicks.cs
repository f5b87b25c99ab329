/*
 * Records one Clicks entry with a date and four optional ids, each paired with a navigation
 * reference to a Clientes, Profissionais, Produtos or Anunciantes; any of them may be null.
 */
using System;

namespace BrameTia.GerModels
{
    public class Clicks
    {
        public int IdClicks { get; set; }
        public int? IdClientes { get; set; }
        public int? IdProfissionais { get; set; }
        public DateTime? DataClick { get; set; }
        public int? IdProdutos { get; set; }
        public int? IdAnunciantes { get; set; }

        public virtual Anunciantes IdAnunciantesNavigation { get; set; }
        public virtual Clientes IdClientesNavigation { get; set; }
        public virtual Produtos IdProdutosNavigation { get; set; }
        public virtual Profissionais IdProfissionaisNavigation { get; set; }
    }
}
