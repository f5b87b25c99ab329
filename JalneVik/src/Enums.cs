namespace JalneVik
{
    /// <summary>
    /// Ids compared as int with stored values. Filtro_Produtos holds the search modes of
    /// GetProdFornByFiltroAutoComplete, numbered as the same modes in GetByFiltroAutoComplete.
    /// </summary>
    public class Enums
    {
        public enum Filtro_Produtos
        {
            Filtro_Cod_Desc_Id = 1,
            Filtro_Cod_Desc_Forn = 2,
            Filtro_Descricoes = 3,
            Filtro_Tags_Desc_Curta_Desc_Longa = 4,
            Filtro_CodCompleto = 5,
            Filtro_Ean_Desc_Codigo = 6,
            Filtro_Codigo_Descricao = 7,
            Filtro_Controle_Interno = 8,
            Filtro_Descricao_Alternativa = 9,
            Filtro_Id_Codigo_Descricao_Ean_Materia = 10
        }

        /// <summary>
        /// IdSituacoesProdutos of SituacoesProdutos. Ativo is 1, the default of new products.
        /// </summary>
        public enum Sit_IdSituacoesProduto
        {
            Ativo = 1
        }
    }
}
