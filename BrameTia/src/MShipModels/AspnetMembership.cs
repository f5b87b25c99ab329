using System;

namespace BrameTia.MShipModels
{
    /// <summary>
    /// Membership data of one user (table aspnet_Membership), keyed by the user's own UserId.
    /// Comment carries the user's settings as lines separated by '\n'.
    /// </summary>
    public class AspnetMembership
    {
        public Guid UserId { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public bool IsApproved { get; set; }
        public string Comment { get; set; }

        public AspnetUsers User { get; set; }
    }
}
