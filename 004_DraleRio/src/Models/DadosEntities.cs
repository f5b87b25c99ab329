using Microsoft.EntityFrameworkCore;
using DraleRio.Models;
using System.Resources;

namespace DraleRio.Models
{
    public partial class DadosEntities : DbContext
    {
        
    }
}
