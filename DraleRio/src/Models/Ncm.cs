/*
 * Row keyed by the string CodigoNcm, with nullable decimals ImpostoIbpt and ImpostoIbpt2, a Cest
 * string and DataUltUpdate. It also holds the ProdutosBase rows that reference it, in a set
 * created empty.
 */
using System;
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class Ncm
    {
        public Ncm()
        {
            ProdutosBase = new HashSet<ProdutosBase>();
        }

        public string CodigoNcm { get; set; }
        public string Descricao { get; set; }
        public decimal? ImpostoIbpt { get; set; }
        public decimal? ImpostoIbpt2 { get; set; }
        public string Cest { get; set; }
        public DateTime? DataUltUpdate { get; set; }

        public ICollection<ProdutosBase> ProdutosBase { get; set; }
    }
}
