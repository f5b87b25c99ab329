/*
 * Flat row that holds ids, descriptive codes, a decimal stock value and supplier fields in one
 * object.
 */
using System;

namespace DraleRio.MyModels
{
    public class GradeProdutoDado
    {
        public int id { get; set; }
        public int idProdutos { get; set; }
        public string descricao { get; set; }
        public string codigo { get; set; }
        public string codigoEAN { get; set; }
        public Decimal estoque { get; set; }
        public string codigoFornecedor { get; set; }
        public int idFornecedores { get; set; }
        public string nomeFornecedor { get; set; }
        /// <summary>
        /// Non-nullable, so an absent parent reads as 0.
        /// </summary>
        public int idProdutoPai { get; set; }
    }
}
