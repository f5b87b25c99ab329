/*
 * Holds one user's membership row in an application, with its password and email, and the two
 * Guids leading to that user and application.
 */
using System;

namespace DraleRio.Models
{
    public class AspnetMembership
    {
        public Guid ApplicationId { get; set; }
        public Guid UserId { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public bool IsApproved { get; set; }
        public string Comment { get; set; }

        public AspnetApplications Application { get; set; }
        public AspnetUsers User { get; set; }
    }
}
