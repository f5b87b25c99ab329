/*
 * Catalog details for a product base: tags, short and long descriptions, category, department and
 * dimensions, linked back to ProdutosBase through IdProdutosInfoNavigation.
 */
using System;

namespace DraleRio.Models
{
    public class ProdutosInfo
    {
        public int IdProdutosInfo { get; set; }
        /// <summary>
        /// A plain number; the navigation in this class leads to ProdutosBase, not to Produtos.
        /// </summary>
        public int IdProdutos { get; set; }
        public string Tags { get; set; }
        public string DescricaoCurta { get; set; }
        public string DescricaoLonga { get; set; }
        public string Espeficicacao { get; set; }
        public int? IdCategorias { get; set; }
        public int? IdDepartamentos { get; set; }
        public decimal Altura { get; set; }
        public decimal Largura { get; set; }
        public decimal Peso { get; set; }
        public DateTime? DataUltUpdate { get; set; }
        /// <summary>
        /// Only depth is nullable; height, width and weight read as 0 when unset.
        /// </summary>
        public decimal? Profundidade { get; set; }

        public Categorias IdCategoriasNavigation { get; set; }
        public Departamentos IdDepartamentosNavigation { get; set; }
        public ProdutosBase IdProdutosInfoNavigation { get; set; }

    }
}
