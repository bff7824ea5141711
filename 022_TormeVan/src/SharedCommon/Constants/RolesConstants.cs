using System.Collections.Generic;

namespace SharedCommon.Constants
{
    /// <summary>
    /// The Selrifen roles and the group ids the report security keeps per role (zreportsecurity.usergroup,
    /// the application server's own mapping in AppServer.Security User).
    /// </summary>
    public static class RolesConstants
    {
        public static readonly Dictionary<string, int> GroupMappings = new Dictionary<string, int>
        {
            { "Administrator", 0 },
            { "Operator", 1 },
            { "Standard User", 2 },
            { "Restricted User", 3 }
        };
    }
}
