/*
 * Holds a DespesasVeiculos row: amount, date, descriptions, two flags, non-nullable keys to
 * Veiculos and SituacoesItens, and nullable keys to Ecf, TipoDespesaVeiculo and a Pessoa through
 * IdMotorista. MaloteMovimentos rows can point back at it through IdDespesasVeiculos.
 */
using System;
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class DespesasVeiculos
    {
        public DespesasVeiculos()
        {
            MaloteMovimentos = new HashSet<MaloteMovimentos>();
        }

        public int IdDespesasVeiculos { get; set; }
        public DateTime Data { get; set; }
        public decimal Valor { get; set; }
        public string Descricao { get; set; }
        public string Obs { get; set; }
        public string Operador { get; set; }
        public int IdVeiculos { get; set; }
        public int IdSituacoesItens { get; set; }
        public bool GerarMaloteMovimento { get; set; }
        public int? IdEcf { get; set; }
        public bool Receita { get; set; }
        public int? IdTipoDespesaVeiculo { get; set; }
        public int? IdMotorista { get; set; }
        /// <summary>
        /// Quilometragem is a nullable decimal, so a row can be saved with no reading at all rather
        /// than a zero.
        /// </summary>
        public decimal? Quilometragem { get; set; }

        public Ecf IdEcfNavigation { get; set; }
        public Pessoa IdMotoristaNavigation { get; set; }
        public SituacoesItens IdSituacoesItensNavigation { get; set; }
        public TipoDespesaVeiculo IdTipoDespesaVeiculoNavigation { get; set; }
        public Veiculos IdVeiculosNavigation { get; set; }
        public ICollection<MaloteMovimentos> MaloteMovimentos { get; set; }
    }
}
