/*
 * Holds a path Guid that belongs to one application, reached through Application.
 */
using System;

namespace DraleRio.Models
{
    public class AspnetPaths
    {
        public Guid ApplicationId { get; set; }
        public Guid PathId { get; set; }

        public AspnetApplications Application { get; set; }
    }
}
