/*
 * Exposes one mutable static connection string for a local SQL Server database.
 */
namespace BrameTia
{
    public class Constantes
    {
        public Constantes() { }
        public static string caminhoBanco = 
            "Data Source=localhost;Initial Catalog=EmpresaTeste;User ID=super;Password=<PASSWORD>";
    }
}
