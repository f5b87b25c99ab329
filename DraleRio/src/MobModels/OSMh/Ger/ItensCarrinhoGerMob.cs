/*
 * Holds one line as auto-properties with no logic. idProdutos and idCarrinhos are non-nullable
 * ints sharing names with the keys of ProdutoGerMob and CarrinhoGerMob, while valor, quantidade
 * and the dates are nullable and may be absent.
 */
using System;

namespace DraleRio.MobModels.OSMh.Ger
{
    public class ItensCarrinhoGerMob
    {
        public int idItensCarrinho { get; set; }
        public int idProdutos { get; set; }
        public string codigo { get; set; }
        public string descricao { get; set; }
        public decimal? valor { get; set; }
        public decimal? quantidade { get; set; }
        public decimal? valorAntigo { get; set; }
        public int idCarrinhos { get; set; }
        public DateTime? dataIncluido { get; set; }
        public DateTime? dataAtualizado { get; set; }
    }
}
