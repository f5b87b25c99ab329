/*
 * Holds one record as public auto-properties with no behaviour. idAnunciante is a plain int, so an
 * unset owner reads as 0. The prices, stock, counters and approval flag are nullable and read as
 * null when absent. anunciante and tipoProduto are strings kept next to the numeric idAnunciante
 * and idTipoProduto keys, so a record can carry both a key and its text.
 */
using System;

namespace DraleRio.MobModels.OSMh.Ger
{
    public class ProdutoGerMob
    {
        public int idProdutos { get; set; }
        public string codigo { get; set; }
        public string descricao { get; set; }
        public string descricaoLonga { get; set; }
        public decimal? valor { get; set; }
        public decimal? valorAntigo { get; set; }
        public decimal? estoque { get; set; }
        public string qrCode { get; set; }
        public string linkLoja { get; set; }
        public string info1 { get; set; }
        public string info2 { get; set; }
        public int? visu { get; set; }
        public int? click1 { get; set; }
        public int? click2 { get; set; }
        public int? idTipoProduto { get; set; }
        public DateTime? dataValidade { get; set; }
        public DateTime? dataCad { get; set; }
        public bool inativo { get; set; }
        public bool? aprovado { get; set; }
        public DateTime? dataAprovado { get; set; }
        public string idu { get; set; }
        public bool cliApp { get; set; }
        public bool admApp { get; set; }
        public int idAnunciante { get; set; }

        /// <summary>
        /// These text fields are independent of the keys above; nothing here keeps them in step.
        /// </summary>
        public string anunciante { get; set; }
        public string tipoProduto { get; set; }
        public byte[] img { get; set; }
    }
}
