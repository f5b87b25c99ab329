/*
 * Join record that pairs one user Guid with one role Guid and holds a reference to each side.
 */
using System;

namespace DraleRio.Models
{
    public class AspnetUsersInRoles
    {
        public Guid UserId { get; set; }
        public Guid RoleId { get; set; }

        public AspnetRoles Role { get; set; }
        public AspnetUsers User { get; set; }
    }
}
