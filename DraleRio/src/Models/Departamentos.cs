/*
 * Holds a Departamentos row with a description, two color strings and an image reference string.
 * Its three collections start empty so they are never null on a new object, but only the
 * ParametrosGerais link is configured in DadosEntities.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class Departamentos
    {
        public Departamentos()
        {
            ParametrosGerais = new HashSet<ParametrosGerais>();
            Produtos = new HashSet<Produtos>();
            ProdutosInfo = new HashSet<ProdutosInfo>();
        }

        public int IdDepartamentos { get; set; }
        public string Descricao { get; set; }
        public string CorFonte { get; set; }
        public string CorFundo { get; set; }
        public string IduImg { get; set; }

        public ICollection<ParametrosGerais> ParametrosGerais { get; set; }
        public ICollection<Produtos> Produtos { get; set; }
        public ICollection<ProdutosInfo> ProdutosInfo { get; set; }
    }
}
