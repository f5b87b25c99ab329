using System;

namespace BrameTia.MShipModels
{
    /// <summary>
    /// A login of the ASP.NET membership schema (table aspnet_Users); its password, e-mail and
    /// approval sit in the one-to-one AspnetMembership row.
    /// </summary>
    public class AspnetUsers
    {
        public Guid UserId { get; set; }
        public string UserName { get; set; }

        public AspnetMembership AspnetMembership { get; set; }
    }
}
