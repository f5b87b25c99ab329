/*
 * Holds a DinheiroCupomControle row: decimal saldo and limite values, month and year ints, and two
 * turno ints. ItensDinheiroCupomControle rows attach to it through IdDinheiroCupomControle.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class DinheiroCupomControle
    {
        public DinheiroCupomControle()
        {
            ItensDinheiroCupomControle = new HashSet<ItensDinheiroCupomControle>();
        }

        public int IdDinheiroCupomControle { get; set; }
        public decimal SaldoDinheiroCupom { get; set; }
        public decimal SaldoCartaoCupom { get; set; }
        public decimal SaldoSemCupomDinheiro { get; set; }
        public decimal SaldoSemCupomCartao { get; set; }
        public decimal Saldo { get; set; }
        public decimal LimiteDiario { get; set; }
        public decimal LimiteMensal { get; set; }
        public decimal LimiteAnual { get; set; }
        public decimal SaldoCartaoAno { get; set; }
        public decimal SaldoDinheiroAno { get; set; }
        public decimal SaldoSemCupomAno { get; set; }
        /// <summary>
        /// Mes and Ano are plain ints with no range check here, so any value, including zero, is
        /// accepted by the entity and left to the database or caller.
        /// </summary>
        public int Mes { get; set; }
        public int Ano { get; set; }
        public int Turno1 { get; set; }
        public int Turno2 { get; set; }

        public ICollection<ItensDinheiroCupomControle> ItensDinheiroCupomControle { get; set; }
    }
}
