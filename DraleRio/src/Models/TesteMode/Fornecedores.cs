/*
 * Supplier record linked to one Pessoa through IdFornecedoresNavigation, which pairs with
 * Pessoa.Fornecedores. It owns the ProdutosBase rows whose IdFornecedores refers to it, and keeps
 * its settings as nullable flags where null is distinct from false.
 */
using System;
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class Fornecedores
    {
        /// <summary>
        /// Starts ProdutosBase as an empty set, so rows can be added at once;
        /// IdFornecedoresNavigation is not set and stays null until assigned.
        /// </summary>
        public Fornecedores()
        {
            ProdutosBase = new HashSet<ProdutosBase>();
        }

        public int IdFornecedores { get; set; }
        public DateTime? DataUltUpdate { get; set; }
        public bool? ValidarDescricao { get; set; }
        public bool? MeiaNota { get; set; }
        public bool? NaoAtualizarCustoAoImportar { get; set; }
        public string UltimoCodigoUsado { get; set; }
        public bool? Padrao { get; set; }
        public string CodigoFornecedorOrigem { get; set; }

        public Pessoa IdFornecedoresNavigation { get; set; }
        public ICollection<ProdutosBase> ProdutosBase { get; set; }
    }
}
