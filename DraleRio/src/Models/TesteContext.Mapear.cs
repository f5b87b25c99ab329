using Microsoft.EntityFrameworkCore;

namespace DraleRio.Models
{
    public partial class TesteContext
    {
        /// <summary>
        /// This context's mapping of its tables (columns, defaults, relationships), for DadosEntities,
        /// which maps the same tables with the same classes.
        /// </summary>
        public static void Mapear(ModelBuilder modelBuilder)
        {
            new TesteContext().OnModelCreating(modelBuilder);
        }
    }
}
