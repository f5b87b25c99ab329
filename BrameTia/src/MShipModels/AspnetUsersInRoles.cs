using System;

namespace BrameTia.MShipModels
{
    /// <summary>
    /// Join row between a user and a role (table aspnet_UsersInRoles); the pair forms the key.
    /// </summary>
    public class AspnetUsersInRoles
    {
        public Guid UserId { get; set; }
        public Guid RoleId { get; set; }

        public AspnetRoles Role { get; set; }
        public AspnetUsers User { get; set; }
    }
}
