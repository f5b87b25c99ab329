/*
 * Application record keyed by a Guid that stores its name twice, as given and lowered, and owns
 * membership, path, role and user collections.
 */
using System;
using System.Collections.Generic;

namespace DraleRio.Models
{
    public class AspnetApplications
    {
        public AspnetApplications()
        {
            // All four collections are created empty, so a fresh instance has none that are null.
            AspnetMembership = new HashSet<AspnetMembership>();
            AspnetPaths = new HashSet<AspnetPaths>();
            AspnetRoles = new HashSet<AspnetRoles>();
            AspnetUsers = new HashSet<AspnetUsers>();
        }

        public string ApplicationName { get; set; }
        /// <summary>
        /// Not derived from ApplicationName here; whoever sets one must set the other, e.g. "MyApp"
        /// with "myapp".
        /// </summary>
        public string LoweredApplicationName { get; set; }
        public Guid ApplicationId { get; set; }
        public string Description { get; set; }

        public ICollection<AspnetMembership> AspnetMembership { get; set; }
        public ICollection<AspnetPaths> AspnetPaths { get; set; }
        public ICollection<AspnetRoles> AspnetRoles { get; set; }
        public ICollection<AspnetUsers> AspnetUsers { get; set; }
    }
}
