/*
 * General list row with several ids, descriptions and decimal totals, where only CorStatus gets a
 * default.
 */
using System;

namespace DraleRio.MyModels
{
    public class ListaDado
    {
        public ListaDado()
        {
            // Rows that never set a status still carry a colour string, while every other member
            // keeps its type default of 0, false or null.
            CorStatus = "Blue";
        }
        public int Id { get; set; }
        public int Id2 { get; set; }
        public int Id3 { get; set; }
        public string Descricao { get; set; }
        public string Descricao2 { get; set; }
        public string Descricao3 { get; set; }
        public bool Dinheiro { get; set; }
        public decimal Valor { get; set; }
        public decimal Diferenca { get; set; }
        public string CorStatus { get; set; }
        public decimal ValorTotal { get; set; }
        public string IdInfo { get; set; }
        public string IdInfo2 { get; set; }
        public decimal TotalCaixa { get; set; }
        public decimal TotalSangria { get; set; }
        public decimal TotalSuprimento { get; set; }
        public decimal Info5 { get; set; }
        public decimal Info6 { get; set; }
        public decimal Info7 { get; set; }
        public decimal Info8 { get; set; }
        public string listaDescricao { get; set; }
        public string listaDescricaoValor { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime data { get; set; }
    }
}
