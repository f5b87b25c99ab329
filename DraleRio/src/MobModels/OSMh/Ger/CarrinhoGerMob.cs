/*
 * Holds one record as public auto-properties with no logic. ItensCarrinhoGerMob carries a matching
 * idCarrinhos property, which is how its rows can be tied to a record here. Amounts are nullable
 * decimals, so a missing total reads as null rather than zero, and finalizado and inativo start
 * false.
 */
using System;

namespace DraleRio.MobModels.OSMh.Ger
{
    public class CarrinhoGerMob
    {
        public int idCarrinhos { get; set; }
        public DateTime? dataCarrinho { get; set; }
        public DateTime? dataFinalizado { get; set; }
        public bool finalizado { get; set; }
        public decimal? totItens { get; set; }
        public decimal? total { get; set; }
        public decimal? desconto { get; set; }
        public int? idAnunciantes { get; set; }
        public string nome { get; set; }
        public string telefone { get; set; }
        public string email { get; set; }
        public string info1 { get; set; }
        public string info2 { get; set; }
        public bool integraWelreRen { get; set; }
        public string idu { get; set; }
        public string numero { get; set; }
        public bool inativo { get; set; }
        public string tokenCliente { get; set; }
    }
}
