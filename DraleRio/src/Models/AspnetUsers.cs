/*
 * Holds a user name within one application, with one membership row and the user-role rows that
 * pair the user with roles.
 */
using System;
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class AspnetUsers
    {
        public AspnetUsers()
        {
            AspnetUsersInRoles = new HashSet<AspnetUsersInRoles>();
        }

        public Guid ApplicationId { get; set; }
        public Guid UserId { get; set; }
        public string UserName { get; set; }

        public AspnetApplications Application { get; set; }
        /// <summary>
        /// This is a single reference, not a collection, so each user has at most one membership.
        /// </summary>
        public AspnetMembership AspnetMembership { get; set; }
        public ICollection<AspnetUsersInRoles> AspnetUsersInRoles { get; set; }
    }
}
