/*
 * Holds one item of the Nfe given by IdNfe; the product and supplier-product links are nullable,
 * while CodigoProduto and DescricaoProduto keep the product's text on the line itself.
 */
namespace DraleRio.Models
{
    public class ItensNfe
    {
        public int IdItensNfe { get; set; }
        public int IdNfe { get; set; }
        public int? IdProdutos { get; set; }
        public string CodigoProduto { get; set; }
        public string DescricaoProduto { get; set; }
        public int? IdFornecedorProd { get; set; }
        public int OrigemCadastro { get; set; }
        public int? IdDevices { get; set; }

        public Devices IdDevicesNavigation { get; set; }
        public Nfe IdNfeNavigation { get; set; }
    }
}
