/*
 * String constants naming Windows logon rights and a privilege, used as privilege names for the
 * local security authority.
 */
namespace InstallerBootStrapper.Helpers.LocalSecurityAuthority
{
    public class LocalSecurityAuthorityRights
    {
        // http://msdn.microsoft.com/en-gb/library/ms721766.aspx
        // Windows user rights and privileges: http://msdn.microsoft.com/en-ie/library/windows/desktop/dd349804.aspx

        public const string LogonAsService = "SeServiceLogonRight";
        public const string LogonAsBatchJob = "SeBatchLogonRight";
        public const string InteractiveLogon = "SeInteractiveLogonRight";
        public const string NetworkLogon = "SeNetworkLogonRight";
        /// <summary>
        /// Unlike the logon rights above, this one is a privilege, as its suffix shows.
        /// </summary>
        public const string GenerateSecurityAudits = "SeAuditPrivilege";
    }
}
