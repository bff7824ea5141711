/*
 * Static calls for reading, granting and removing an account's rights, each creating a new
 * LocalSecurityAuthorityController so calls share no controller state.
 */
using System;
using System.Collections.Generic;

namespace InstallerBootStrapper.Helpers.LocalSecurityAuthority
{
    public class LSAWrapper
    {
        public static IList<string> GetRights(string accountName)
        {
            return new LocalSecurityAuthorityController().GetRights(accountName);
        }

        public static void SetRight(string accountName, string privilegeName)
        {
            new LocalSecurityAuthorityController().SetRight(accountName, privilegeName);
        }
        public static void RemoveRight(string accountName, string privilegeName)
        {
            new LocalSecurityAuthorityController().RemoveRight(accountName, privilegeName);
        }
        public static bool HasRight(string accountName, string privilegeName)
        {
            // Fetches the account's full rights list on each call and checks it for the exact
            // privilege string.
            return GetRights(accountName).Contains(privilegeName);
        }
    }
}
