/*
 * Holds one DevolucoesProdutos line: quantity, copied product codes and description, cost and
 * value fields, non-nullable keys to Devolucoes and Produtos, and nullable keys to
 * CupomFiscalVenda and Devices. Serial numbers attach through both DevolucoesProdutosSeriais and
 * ProdutosSeriais, whose collections start empty.
 */
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class DevolucoesProdutos
    {
        public DevolucoesProdutos()
        {
            DevolucoesProdutosSeriais = new HashSet<DevolucoesProdutosSeriais>();
            ProdutosSeriais = new HashSet<ProdutosSeriais>();
        }

        public int IdDevolucoesProdutos { get; set; }
        public int IdProdutos { get; set; }
        public decimal Quantidade { get; set; }
        /// <summary>
        /// CodigoProduto, DescricaoProduto, CodigoEan and CodigoFornecedor are columns on the line
        /// itself, so later edits to the Produtos row do not change them.
        /// </summary>
        public string CodigoProduto { get; set; }
        public string DescricaoProduto { get; set; }
        public int? IdCupomFiscalVenda { get; set; }
        public string Motivo { get; set; }
        public int IdDevolucoes { get; set; }
        public decimal ValorCusto { get; set; }
        public decimal ValorBruto { get; set; }
        public decimal Desconto { get; set; }
        public decimal Acrescimo { get; set; }
        public decimal Valor { get; set; }
        public decimal ValorUnit { get; set; }
        public decimal CustoUnitario { get; set; }
        public string IduVendaVinculada { get; set; }
        /// <summary>
        /// AcaoBalanco is a plain int column with no mapped relationship.
        /// </summary>
        public int AcaoBalanco { get; set; }
        public decimal? PrecoCad { get; set; }
        public int? IdDevices { get; set; }
        public string CodigoEan { get; set; }
        public string CodigoFornecedor { get; set; }

        public CupomFiscalVenda IdCupomFiscalVendaNavigation { get; set; }
        public Devices IdDevicesNavigation { get; set; }
        public Devolucoes IdDevolucoesNavigation { get; set; }
        public Produtos IdProdutosNavigation { get; set; }
        public ICollection<DevolucoesProdutosSeriais> DevolucoesProdutosSeriais { get; set; }
        public ICollection<ProdutosSeriais> ProdutosSeriais { get; set; }
    }
}
