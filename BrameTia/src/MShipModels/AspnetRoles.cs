using System;

namespace BrameTia.MShipModels
{
    /// <summary>
    /// A role of the membership schema (table aspnet_Roles).
    /// </summary>
    public class AspnetRoles
    {
        public Guid RoleId { get; set; }
        public string RoleName { get; set; }
    }
}
