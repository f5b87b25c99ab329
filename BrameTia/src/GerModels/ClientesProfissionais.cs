/*
 * Links one Clientes to one Profissionais; both ids are non-nullable ints, so each row needs both,
 * while IdPessoaProf may be null.
 */
namespace BrameTia.GerModels
{
    public class ClientesProfissionais
    {
        public int IdClientesProfissionais { get; set; }
        public int IdClientes { get; set; }
        public int IdProfissionais { get; set; }
        public int? IdPessoaProf { get; set; }

        public virtual Clientes IdClientesNavigation { get; set; }
        public virtual Profissionais IdProfissionaisNavigation { get; set; }
    }
}
