/*
 * Holds one item line of the DespesasFuncionarios row given by IdDespesasFuncionarios.
 */
namespace DraleRio.Models
{
    public class ItensDespesasFuncionarios
    {
        public int IdItensDespesasFuncionarios { get; set; }
        public int IdDespesasFuncionarios { get; set; }

        public DespesasFuncionarios IdDespesasFuncionariosNavigation { get; set; }
    }
}
