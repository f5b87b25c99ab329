/*
 * Serial row of a required product, with an optional DevolucoesProdutos link, a nullable
 * Disponivel flag and a DevolucoesProdutosSeriais set created empty.
 */
using System;
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class ProdutosSeriais
    {
        public ProdutosSeriais()
        {
            DevolucoesProdutosSeriais = new HashSet<DevolucoesProdutosSeriais>();
        }

        public int IdProdutosSeriais { get; set; }
        public DateTime DataCadastro { get; set; }
        public DateTime? DataUltUpdate { get; set; }
        public int IdProdutos { get; set; }
        /// <summary>
        /// ProdutosUtil.GeraSerialUnico checks each new 13-digit value, "2" plus 12 random digits,
        /// against this column and retries on a match.
        /// </summary>
        public string Eansistema { get; set; }
        public string Serial { get; set; }
        public string Obs { get; set; }
        public bool? Disponivel { get; set; }
        public int? IdDevolucoesProdutos { get; set; }

        public DevolucoesProdutos IdDevolucoesProdutosNavigation { get; set; }
        public Produtos IdProdutosNavigation { get; set; }
        public ICollection<DevolucoesProdutosSeriais> DevolucoesProdutosSeriais { get; set; }
    }
}
