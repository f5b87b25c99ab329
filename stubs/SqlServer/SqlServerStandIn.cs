// A stand-in for SQL Server on these machines, which have none (they have Debian's MariaDB).
// It takes the place of the package Microsoft.EntityFrameworkCore.SqlServer, with only the member that
// ContextoUtil (JalneVik) calls: UseSqlServer hands the connection string to
// Pomelo.EntityFrameworkCore.MySql, for MariaDB 10.11 (the version Debian 12 ships; fixed, so that
// building a context costs no round trip to the server).
// Built with -p:SqlServerStandIn=false, the projects take the real package instead of this one.
namespace Microsoft.EntityFrameworkCore
{
    public static class SqlServerStandInExtensions
    {
        public static DbContextOptionsBuilder UseSqlServer(this DbContextOptionsBuilder optionsBuilder, string connectionString)
        {
            return optionsBuilder.UseMySql(connectionString, ServerVersion.Parse("10.11-mariadb"));
        }
    }
}
