/*
 * ICMS tax situation keyed by a string code rather than an int, with its regime fields. It gathers
 * the ProdutosIcms rows whose CodigoSituacaoTributariaIcms matches, and the constructor starts
 * that collection empty.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class SituacaoTributariaIcms
    {
        public SituacaoTributariaIcms()
        {
            ProdutosIcms = new HashSet<ProdutosIcms>();
        }

        public string CodigoSituacaoTributariaIcms { get; set; }
        public string Descricao { get; set; }
        public string Info { get; set; }
        public int CodigoRegimeTributarioProd { get; set; }
        public string DescricaoRegime { get; set; }

        public ICollection<ProdutosIcms> ProdutosIcms { get; set; }
    }
}
