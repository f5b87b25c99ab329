/*
 * Plain data holder carrying a single integer choice value, with no behaviour.
 */
namespace BraroRel.QueryModels
{
    public class OrganizarQueryDado
    {
        public int escolha { get; set; }
    }
}
