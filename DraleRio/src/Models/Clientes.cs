/*
 * Links a client row to its Pessoa through IdClientesNavigation.
 */
namespace DraleRio.Models
{
    public class Clientes
    {
        public int IdClientes { get; set; }

        public Pessoa IdClientesNavigation { get; set; }
    }
}
