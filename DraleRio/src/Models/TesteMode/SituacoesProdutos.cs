/*
 * Product status with a description and two color strings, gathering the products whose
 * IdSituacoesProdutoNavigation points here.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DraleRio.Models
{
    public class SituacoesProdutos
    {
        public SituacoesProdutos()
        {
            Produtos = new HashSet<Produtos>();
        }

        public int IdSituacoesProdutos { get; set; }
        public string Descricao { get; set; }
        public string CorFonte { get; set; }
        public string CorFundo { get; set; }

        /// <summary>
        /// Newtonsoft.Json skips this collection both ways, so serializing a status does not walk
        /// into its products and back, and deserializing leaves the constructor's empty set.
        /// </summary>
        [JsonIgnore]
        public ICollection<Produtos> Produtos { get; set; }
    }
}
