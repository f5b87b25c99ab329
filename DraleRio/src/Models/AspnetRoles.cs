/*
 * Holds a named role inside one application and the user-role rows that refer to it.
 */
using System;
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class AspnetRoles
    {
        public AspnetRoles()
        {
            // Starts empty, so rows can be added before loading.
            AspnetUsersInRoles = new HashSet<AspnetUsersInRoles>();
        }

        public Guid ApplicationId { get; set; }
        public Guid RoleId { get; set; }
        public string RoleName { get; set; }

        public AspnetApplications Application { get; set; }
        public ICollection<AspnetUsersInRoles> AspnetUsersInRoles { get; set; }
    }
}
