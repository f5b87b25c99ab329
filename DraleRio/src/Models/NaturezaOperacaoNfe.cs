/*
 * Row with three optional links, each an int? key beside its navigation: CodigoCfop to Cfop,
 * IdDestinoNfe to DestinoNfe, and IdTipoContaCliente to TipoContaCliente, which lists these rows
 * back.
 */
namespace DraleRio.Models
{
    public class NaturezaOperacaoNfe
    {
        public int IdNaturezaOperacaoNfe { get; set; }
        public string Descricao { get; set; }
        public string Modelo { get; set; }
        public int? CodigoCfop { get; set; }
        public int? IdTipoContaCliente { get; set; }
        public int? IdDestinoNfe { get; set; }

        public Cfop CodigoCfopNavigation { get; set; }
        public DestinoNfe IdDestinoNfeNavigation { get; set; }
        public TipoContaCliente IdTipoContaClienteNavigation { get; set; }
    }
}
