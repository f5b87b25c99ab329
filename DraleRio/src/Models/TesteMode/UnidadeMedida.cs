/*
 * Holds a unit of measure with its code, description and optional fractional flag, plus two
 * separate ProdutosBase collections that each start empty.
 */
namespace DraleRio.Models
{
    using System;
    using System.Collections.Generic;
    
    public class UnidadeMedida
    {
        public UnidadeMedida()
        {
            this.ProdutosBaseCodigoUnidadeNavigation = new HashSet<ProdutosBase>();
            this.ProdutosBaseUnidadeEstoqueNavigation = new HashSet<ProdutosBase>();
        }
    
        public string CodigoUnidade { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// Nullable, so an unset value stays distinct from false.
        /// </summary>
        public Nullable<bool> Fracionada { get; set; }
    
        public ICollection<ProdutosBase> ProdutosBaseCodigoUnidadeNavigation { get; set; }
        public ICollection<ProdutosBase> ProdutosBaseUnidadeEstoqueNavigation { get; set; }
    }
}
