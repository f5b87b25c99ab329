namespace JalneVik.Tipos
{
    /// <summary>
    /// IdSituacoesProdutos of SituacoesProdutos. 1 is the active state (Enums.Sit_IdSituacoesProduto),
    /// so the pre-registration state takes the next id.
    /// </summary>
    public enum ESituacaoProduto
    {
        PreCadastro = 2
    }
}
