/*
 * Assigns the explicit values 0 to 6 to seven named members, Periodo through Nota.
 */
namespace BravaRen
{
    public enum ChavesEnum
    {
        Periodo = 0,
        Vendedor = 1,
        Cliente  = 2,
        Referencia = 3,
        FormaPagamento = 4,
        Situacao = 5,
        Nota = 6
    }
}
