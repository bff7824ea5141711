/*
 * Exposes the service's operations to callers. Most operations first pass a declarative role
 * check, then log the caller and hand their arguments to business-layer or data-layer classes.
 * Topics covered are time zones, packages, dashboard settings, encryption keys, groups and users,
 * command types, activities, templates and alert configurations. The caller's identity comes from
 * CallerIdentity: a logical user SID, when present, takes precedence over the Windows identity of
 * the WCF call. GetSecurityContext derives the identity used for zone scoping and caches it per
 * user name. It yields null for SID-based callers, missing identities, the system account and
 * admins. GetUIXMLMetadata checks the application server version against the database version
 * before building metadata.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Security.Permissions;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Activation;
using AppServer.BaseLayer;
using BLL;
using BLL.Group;
using BLL.Mailing;
using BLL.UIAPI;
using Common;
using Common.Audit;
using Common.Enums;
using Common.Security;
using DAL;
using Entities;
using Entities.Group;
using Entities.Reports;
using TimeZone = Entities.TimeZone;
using Common.Security.Authentication;
using Entities.Enums;
using Entities.Paging;
using Entities.SSO;
using AppServer.ServerLayer.Properties;
using AppServer.SecurityLayer;
using AppServer.FaultContracts;
using AppServer.DataContracts;
using AppServer.Security;
using System.ServiceModel.Web;
using System.ServiceModel.Description;
using AppServer.CaseInsensitiveXmlSerializer;
using AppServer.InterfaceExtensions;
using BLL.Enums;

namespace AppServer.ServerLayer
{
    /// <summary>
    ///  The implementation of WCF contract specifying operations provided by the Selrifen UI to Selrifen Web Api .
    /// </summary>
    public partial class SelrifenServerService : ISelrifenApplicationServer, IReportData
    {
        #region ISelrifenApplicationServer Members

        /// <summary>
        /// The PrincipalPermission demand is evaluated before the body runs, so an unauthenticated
        /// caller or one outside the named role gets a security exception and not even the log line
        /// executes; here, as for several operations below, the role name differs from the method
        /// name.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role= "PushNotificationPackage")]
        public List<Entities.Package> GetRdcUpgradePackageList()
        {
            Log.Debug(string.Format("GetRdcUpgradePackageList called by {0}", UserName));

            // The package list is returned exactly as the business layer produces it, with no
            // filtering by caller.
            return BLL.Package.GetRdcUpgradePackageList();
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "PushNotificationPackage")]
        public List<DcfuExchangePackage> GetDcfuExchangePackagesList()
        {
            Log.Debug(string.Format("GetDcfuExchangePackagesList called by {0}", UserName));

            return BLL.Package.GetDcfuExchangePackagesList();
        }

        /// <summary>
        /// The id is passed through unchanged; how an unknown id is handled is left to TimeZoneBLL.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetTimeZoneInfoById")]
        public System.TimeZoneInfo GetTimeZoneInfoById(int timezoneId)
        {
            Log.Debug(string.Format("GetTimeZoneInfoById called by {0}", UserName));

            return BLL.TimeZoneBLL.GetTimeZoneInfoById(timezoneId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetTimeZoneList")]
        public List<TimeZone> GetTimeZoneList()
        {
            Log.Debug(string.Format("GetTimeZoneList called by {0}", UserName));

            return BLL.TimeZoneBLL.GetTimeZoneList();
        }

        /// <summary>
        /// This overload shares the role and the log text of the parameterless one, so the log does
        /// not tell the two apart.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetTimeZoneList")]
        public List<TimeZone> GetTimeZoneList(bool getLogicalTimeZones)
        {
            Log.Debug(string.Format("GetTimeZoneList called by {0}", UserName));

            return BLL.TimeZoneBLL.GetTimeZoneList(getLogicalTimeZones);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetTimeZoneByServerId")]
        public TimeZone GetTimeZoneByServerId(int serverId)
        {
            Log.Debug(string.Format("GetTimeZoneByServerId called by {0}", UserName));

            return BLL.TimeZoneBLL.GetTimeZoneByServerId(serverId);
        }

        /// <summary>
        /// Guarded by the dashboard-customization role rather than a mailing role; all eight
        /// arguments, including the sid supplied in the request, are forwarded unchanged.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SetDashboardCustomizationSettings")]
        public ResponseDefault SendEmailWithPdfInBase64Format(string to, string subject, string messageBody
                                                                , string pdfFileName, string pdfBase64, string imageBase64
                                                                , int idDashboard, string sid)
        {
            Log.Debug(string.Format("SendEmailWithPdfInBase64Format called by {0}", UserName));

            return MailingBLL.SendEmailWithPdfInBase64Format(to, subject, messageBody
                                                                , pdfFileName, pdfBase64, imageBase64
                                                                , idDashboard, sid);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SetDashboardCustomizationSettings")]
        public void SetDashboardCustomizationSettings(DashboardCustomization settings, List<DashboardMetadata> dmlist, bool applyToMe, List<string> groups, bool resetUserSettings, bool overwriteAllPersonalSettings)
        {
            Log.Debug(string.Format("SetDashboardCustomizationSettings called by {0}", UserName));

            // GetSecurityContext() supplies null for admins, the system account and SID-based
            // callers, and otherwise the caller's Windows identity, which the business layer
            // receives as the zone-scoping context.
            UIMetadataBLL.SetDashboardCustomizationSettings(settings, dmlist, GetSecurityContext(), applyToMe, groups, resetUserSettings, overwriteAllPersonalSettings);
        }

        /// <summary>
        /// Writing the key requires UpdateConfigParam, while reading it requires only
        /// GetConfigParam.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "UpdateConfigParam")]
        public string SetEncryptionKey(string encryptionKey)
        {
            Log.Debug(string.Format("SetEncryptionKey called by {0}", UserName));
            return GeneralSettingsBLL.SetEncryptionKey(encryptionKey);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetConfigParam")]
        public string GetEncryptionKey(string defaultEncryptionKey)
        {
            Log.Debug(string.Format("GetEncryptionKey called by {0}", UserName));
            // Reads straight through the data-layer singleton rather than a BLL class, passing the
            // caller's fallback value along.
            return GeneralSettingsDAL.Instance.GetEncryptionKey(defaultEncryptionKey);
        }

        /// <summary>
        /// A static cache shared by all requests and instances, keyed by user name; on a miss it
        /// runs the string overload of GetSecurityContext, which ignores its key and reads the
        /// current call's context instead.
        /// </summary>
        private static IDataCache<string, WindowsIdentity> SecurityContextCache { get; } = DataCache.Instance<string, WindowsIdentity>(GetSecurityContext);

        /// <summary>
        /// Callers identified by a logical SID get null without touching the cache; others get the
        /// cached entry for UserName, so a null cached for an admin, or an identity cached for a
        /// normal user, is reused on later calls under the same name.
        /// </summary>
        private static WindowsIdentity GetSecurityContext()
        {
            if (!string.IsNullOrWhiteSpace(CallerIdentity.GetLogicalUserSid()))
            {
                return null;
            }

            return Logger.Instance.TimeFunction(
                "GetSecurityContext from cache for key " + UserName,
                () => SecurityContextCache[UserName]);
        }

        private static WindowsIdentity GetSecurityContext(string identity)
        {
            var logger = Logger.Instance;

            // The SID check is repeated here so the factory gives the same answer as the outer
            // method when invoked directly.
            if (!string.IsNullOrWhiteSpace(CallerIdentity.GetLogicalUserSid()))
            {
                return null;
            }
                
            // ServiceSecurityContext.Current is null when the call carries no security context,
            // and the lookup is timed for diagnostics.
            WindowsIdentity userContext = logger.TimeFunction(
                "GetSecurityContext => WindowsIdentity",
                () => ServiceSecurityContext.Current == null ? null : ServiceSecurityContext.Current.WindowsIdentity);

            // If the userContext is null then user cannot be admin, so return null.
            if (userContext == null)
            {
                return null;
            }

            //If server
            if (userContext.IsSystem)
            {
                // The system account is treated like an admin: null means no zone restriction.
                return null;
            }

            bool isAdmin = false;
            try
            {
                // SecurityManager takes the Windows token handle as an unsigned 64-bit value.
                ulong userToken = (ulong) userContext.Token.ToInt64();
                var user = logger.TimeFunction("GetSecurityContext => SecurityManager.Instance.GetUser", () => SecurityManager.Instance.GetUser(UserName, userToken));
                var operation = logger.TimeFunction("GetSecurityContext => User.GetOperation(GetUIXMLMetadata)", () => user.GetOperation("GetUIXMLMetadata"));
                // A user counts as admin only when the GetUIXMLMetadata operation exists and its
                // Scopes list is non-null and empty; for example, a user whose only scope is one
                // zone is not admin, so their identity is returned.
                if (operation != null && operation.Scopes != null && operation.Scopes.Count == 0)
            {
                    isAdmin = true;
                }
                }
            catch (Exception ex)
            {
                // Any exception here, including one raised because the user or its operation came
                // back null, is logged and the caller is treated as non-admin, so zone filtering
                // still applies.
                Common.Log.Error("GetSecurityContext: failed to evaluate admin context using GetUIXMLMetadata. Treating as non-admin. " + ex.Message);
                isAdmin = false;
            }

            // If he is an admin then null should be returned because admins cannot be subjet to the admin's zone assignment.
            if (isAdmin)
            {
                return null;
            }

            // Otherwise return the identity to aply the zone assigment.
            return userContext;
        }

        /// <summary>
        /// Recomputed on every access from CallerIdentity, so it always reflects the current call
        /// rather than a stored value.
        /// </summary>
        private static string UserName => CallerIdentity.GetEffectiveUserName();

        private ReportSecurityContext GetReportSecurityContext(WindowsIdentity identity)
        {
            // A logical SID takes precedence; the Windows identity is only used when no SID is
            // present, and the result is null when neither exists.
            var Gateway_CallerSid = CallerIdentity.GetLogicalUserSid();

            ReportSecurityContext result = null;
            if (!string.IsNullOrWhiteSpace(Gateway_CallerSid))
            {
                result = new ReportSecurityContext(Gateway_CallerSid, UserName, false);
                // Directory group SIDs are attached only when the lookup returns at least one;
                // otherwise Groups keeps whatever the constructor set.
                List<string> winGroups = GroupBLL.GetADGroupSIDSWithEffectiveUserName(Gateway_CallerSid);
                if (winGroups != null && winGroups.Count > 0)
                {
                    result.Groups = winGroups;
                }
            }
            else if (identity != null)
            {
                result = new ReportSecurityContext(identity);
            }

            return result;
        }

        /// <summary>
        /// Returns true for a null context, for admins, or when the user's GetReportData scopes
        /// contain a Zone entry whose attribute value is Unzoned; here the user is looked up by the
        /// identity's own Name, not by UserName.
        /// </summary>
        private bool AreUnzonedClientsVisibleFromWindowsIdentity(WindowsIdentity userContext)
        {
            // userContext == null => SERVER Identity or user is admin
            if (userContext == null)
                return true;

            User user = SecurityManager.Instance.GetUser(userContext.Name, (ulong)userContext.Token.ToInt64());
            if (user.IsAdmin)
                return true;

            return user.GetOperation("GetReportData").Scopes.Find(elem => elem.ObjectClassName == "Zone" && elem.AttributeValue == "Unzoned") != null;
        }

        /// <summary>
        /// Dispatches on identity source: a logical SID uses the SID overload, otherwise the
        /// Windows identity overload.
        /// </summary>
        private bool AreUnzonedClientsVisible(WindowsIdentity userContext)
        {
            var Gateway_CallerSid = CallerIdentity.GetLogicalUserSid();
            if (!string.IsNullOrWhiteSpace(Gateway_CallerSid))
            {
                return AreUnzonedClientsVisible(Gateway_CallerSid);
            }

            return AreUnzonedClientsVisibleFromWindowsIdentity(userContext);
        }

        /// <summary>
        /// Same rule as the Windows-identity variant, but the user is resolved from UserName and
        /// the SID; a blank SID is treated as unrestricted.
        /// </summary>
        private bool AreUnzonedClientsVisible(string userSid)
        {
            // empty userSid => SERVER Identity or user is admin
            if (string.IsNullOrWhiteSpace(userSid))
            {
                return true;
            }

            User user = SecurityManager.Instance.GetUser(UserName, userSid);
            if (user.IsAdmin)
        {
                return true;
        }

            return user.GetOperation("GetReportData").Scopes.Find(elem => elem.ObjectClassName == "Zone" && elem.AttributeValue == "Unzoned") != null;
        }

        private void CheckProductVersion(bool showDetailedErrorMessage)
        {
            // Thin wrapper; the comparison logic lives in the internal method.
            CheckProductVersionInternal(showDetailedErrorMessage);
        }

        private void CheckProductVersionInternal(bool showDetailedErrorMessage)
        {
            var assemblyName = Assembly.GetExecutingAssembly();
            Log.Debug(string.Format("CheckProductVersion called by {0}", UserName));
            Version appServerVersion = assemblyName.GetName().Version;
            Log.Debug("Application Server version: " + appServerVersion.ToString());
            string databaseVersion = ConfigParamBLL.GetDatabaseVersionInfoString();
            Log.Debug("Database version: " + databaseVersion);
            string[] splitted = databaseVersion.Split('.');

            int dbMajor;
            int dbMinor;
            // Fewer than two fields or a non-numeric major or minor, such as "5" or "x.2", is
            // reported as an unknown database version.
            if (splitted.Length < 2 || !Int32.TryParse(splitted[0], out dbMajor) || !Int32.TryParse(splitted[1], out dbMinor))
            {
                // With detailed messages on, only the unknown-version text is sent; otherwise the
                // contact-administrator text is appended.
                throw new FaultException<UnsupportedVersionFault>(
                    new UnsupportedVersionFault(),
                    showDetailedErrorMessage
                        ? Resources.ErrorMessage_UnknownDatabaseVersion
                        : Resources.ErrorMessage_UnknownDatabaseVersion + " " +
                          Resources.ErrorMessage_ContactAdministrator);
            }

            // Because && binds tighter than ||, this reads as major lower, or same major and minor
            // lower, which is an ordered (major, minor) comparison.
            if (appServerVersion.Major < dbMajor || appServerVersion.Major == dbMajor && appServerVersion.Minor < dbMinor)
            {
                string message = string.Format(Resources.ErrorMessage_NewerDatabaseVersionProblem, appServerVersion.Major, appServerVersion.Minor, dbMajor, dbMinor) + " ";
                if (showDetailedErrorMessage)
                    message += Resources.ErrorMessage_NewerDatabaseVersionSolution;
                else
                    message += Resources.ErrorMessage_ContactAdministrator;

                throw new FaultException<UnsupportedVersionFault>(new UnsupportedVersionFault(), message);
            }

            if (appServerVersion.Major > dbMajor || appServerVersion.Major == dbMajor && appServerVersion.Minor > dbMinor)
            {
                string message = string.Format(Resources.ErrorMessage_OlderDatabaseVersionProblem, appServerVersion.Major, appServerVersion.Minor, dbMajor, dbMinor) + " ";

                if (showDetailedErrorMessage)
                    message += string.Format(Resources.ErrorMessage_OlderDatabaseVersionSolution, appServerVersion.Major, appServerVersion.Minor);
                else
                    message += Resources.ErrorMessage_ContactAdministrator;

                throw new FaultException<UnsupportedVersionFault>(new UnsupportedVersionFault(), message);
            }

            // Reached only when major and minor match exactly.
            Log.Info(" - CheckProductVersion - passed");
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetUIXMLMetadata")]
        public string GetUIXMLMetadata()
        {
            string sid = CallerIdentity.GetLogicalUserSid();

            Log.Info(string.Format("GetUIXMLMetadata called by {0}", UserName));

            // The version check runs before any metadata is built, and detailed error texts are
            // shown only when IsAdmin reports the caller as an admin.
            CheckProductVersion(IsAdmin());

            User user;
            ReportSecurityContext context;

            // A logical SID identifies the user directly; otherwise the Windows token of the call
            // is required.
            if (!string.IsNullOrWhiteSpace(sid))
            {
                user = SecurityManager.Instance.GetUser(UserName, sid);
            }
            else
            {
                WindowsIdentity userContext = ServiceSecurityContext.Current?.WindowsIdentity;
                // A missing identity or a zero token leaves no way to look up the user, so the
                // call ends with a sender fault instead of returning metadata.
                if (userContext == null || userContext.Token == IntPtr.Zero)
                {
                    Common.Log.Error("GetUIXMLMetadata: unable to resolve Windows identity and no logical SID is present. Failing safely.");
                    throw new FaultException("Cannot resolve caller identity for GetUIXMLMetadata.", FaultCode.CreateSenderFaultCode(null));
                }

                ulong userToken = (ulong)userContext.Token.ToInt64();
                user = SecurityManager.Instance.GetUser(UserName, userToken);
            }
            Operation operation = user.GetOperation("GetUIXMLMetadata");
            // The current Windows identity is passed even on the SID path, but
            // GetReportSecurityContext prefers the SID in that case.
            context = GetReportSecurityContext(ServiceSecurityContext.Current?.WindowsIdentity);


            return UIMetadataBLL.GetUIXMLMetadata(operation, context);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "IsAdmin")]
        public bool IsAdmin()
        {
            // Resolves the user the same way as GetUIXMLMetadata, but an unresolvable caller
            // yields false instead of a fault.
            string sid = CallerIdentity.GetLogicalUserSid();

            Log.Info(string.Format("IsAdmin called by {0}", UserName));

            User user;
            if (!string.IsNullOrWhiteSpace(sid))
            {
                    user = SecurityManager.Instance.GetUser(UserName, sid);
            }
            else
            {
                WindowsIdentity userContext = ServiceSecurityContext.Current?.WindowsIdentity;
                if (userContext == null || userContext.Token == IntPtr.Zero)
                {
                    Common.Log.Error("IsAdmin: unable to resolve Windows identity and no logical SID is present. Treating as non-admin.");
                    return false;
                }

                ulong userToken = (ulong)userContext.Token.ToInt64();
                user = SecurityManager.Instance.GetUser(UserName, userToken);
            }
            return user.IsAdmin;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetAllGroups")]
        public List<GroupInfo> GetAllGroups()
        {
            Log.Debug(string.Format("GetAllGroups called by {0}", UserName));
            return GroupBLL.GetAllGroups();
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetUsersByGroupName")]
        public List<UserInfo> GetUsersByGroupName(string groupName)
        {
            Log.Debug(string.Format("GetUsersByGroupName called by {0}", UserName));
            return GroupBLL.GetUsersByGroupName(groupName);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetConfigParam")]
        public void AddUsers(string groupName, List<UserInfo> users)
        {
            Log.Debug(string.Format("AddUsers called by {0}", UserName));
            // Administrators may add any users. Anyone else may only add exactly one user, whose
            // name matches their own ignoring case, to a group whose mapped role is not below
            // theirs in ERole's numeric order. For example, two users in the list, or another
            // person's name, raise SecurityException.
            var role = GetMostPrivilegedRoleForCurrentUser();
            if (role != ERole.Administrator)
            {
                var selfAssign = users.Count == 1 && UserName.Equals(users[0].Name, StringComparison.InvariantCultureIgnoreCase);
                // Any group name not matched by GetRoleByGroupName maps to StandardUser.
                var roleValue = GetRoleByGroupName(groupName);
                if (roleValue < role || !selfAssign)
        {
            throw new System.Security.SecurityException();
        }
            }
            
            GroupBLL.AddUsers(groupName, users);
        }
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "UpdateUserZoneAssignment")]
        public void CopyZonesBetweenUsers(string UserSidFrom, string UserSidTo)
        {
            // Both SIDs come from the request and are forwarded without logging or further checks
            // here.
            UserBLL.CopyZonesBetweenUsers(UserSidFrom, UserSidTo);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RemoveUsers")]
        public void RemoveUsers(string currentUserSid, string action, string groupName, List<string> sids)
        {
            Log.Debug(string.Format("RemoveUsers called by {0}", UserName));
            // The acting user's SID and the action string are taken from the request, not from
            // CallerIdentity.
            GroupBLL.RemoveUsers(currentUserSid, action, groupName, sids);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "FindUsers")]
        public List<UserInfo> FindUsers(String filter, String userName, String password)
        {
            Log.Debug(string.Format("FindUsers called by {0}", UserName));
            // The credentials are forwarded to the directory search; only the caller's name is
            // logged.
            return GroupBLL.FindUsers(filter, userName, password);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetUsersBySIDS")]
        public List<UserInfo> GetUsersBySIDS(List<string> sids)
        {
            Log.Debug(string.Format("GetUsersBySIDS called by {0}", UserName));
            return GroupBLL.GetUsersBySids(sids);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetMostPrivilegedRoleForCurrentUser")]
        public ERole GetMostPrivilegedRoleForCurrentUser()
        {
                var logger = Logger.Instance;
            logger.Info(string.Format("GetMostPrivilegedRoleForCurrentUser called by {0}", UserName));

            string role;
            // A cached configuration flag, false by default, chooses the optimized query; both
            // paths receive the same zone-scoping security context and are timed.
            if (ConfigParamBLL.GetConfigFlagViaCache("OptimizedSQLGetMostPrivilegedRoleForCurrentUser", false))
            {
                role = logger.TimeFunction(
                    "GetMostPrivilegedRoleForCurrentUserOptimized",
                    () => GroupBLL.GetMostPrivilegedRoleForCurrentUserOptimized(GetSecurityContext()));
            }
            else
            {
                role = logger.TimeFunction(
                    "GetMostPrivilegedRoleForCurrentUser",
                    () => GroupBLL.GetMostPrivilegedRoleForCurrentUser(GetSecurityContext()));
        }
            // The returned group name is mapped to ERole, so a null or unrecognized name becomes
            // StandardUser.
            return GetRoleByGroupName(role);
        }

        public bool GetDarkModeFlagForCurrentUser()
        {
            // Carries no role demand and uses the effective caller SID; an unknown user reads as
            // dark mode off.
            var user = GroupBLL.GetUserBySidNoCache(CallerIdentity.GetEffectiveUserSid());

            return user?.DarkMode ?? false;
        }

        public void UpdateDarkModeFlagForCurrentUser(bool darkMode)
        {
            // Writes the flag for the effective caller SID only, so a caller cannot change another
            // user's setting through this call.
            GroupBLL.UpdateDarkModeFlag(CallerIdentity.GetEffectiveUserSid(), darkMode);
        }

        /// <summary>
        /// Matching is exact and case-sensitive, and "Restricted User" contains a space; any other
        /// value, including null, falls to StandardUser.
        /// </summary>
        private ERole GetRoleByGroupName(string role)
        {
            switch (role)
            {
                case "Administrator":
                    return ERole.Administrator;
                case "Operator":
                    return ERole.Operator;
                case "Restricted User":
                    return ERole.RestrictedUser;
                default:
                    return ERole.StandardUser;
            }
        }


        public bool UserExistsInSelrifen(string sid)
        {
            // A blank SID answers false without a lookup.
            if (string.IsNullOrWhiteSpace(sid))
            {
                return false;
            }

            return GroupBLL.UserExistsInSelrifen(sid);
        }

        public bool PrincipalRecognizedInSelrifen(string sid, string logonName)
        {
            if (string.IsNullOrWhiteSpace(sid))
            {
                return false;
            }

            // Only masked forms of the SID and logon name reach the log, both before and after the
            // lookup.
            Common.Log.Info($"PrincipalRecognizedInSelrifen: validating sid={MaskSidForLog(sid)}, logon={MaskIdentityForLog(logonName)}");

            var result = GroupBLL.PrincipalRecognizedInSelrifen(sid, logonName);
            Common.Log.Info($"PrincipalRecognizedInSelrifen: result={result}, sid={MaskSidForLog(sid)}, logon={MaskIdentityForLog(logonName)}");
            return result;
        }

        /// <summary>
        /// Trims, then hides characters by length: up to 2 characters become all stars ("ab" to
        /// "**"), up to 4 keep the first ("abcd" to "a***"), and longer values keep two at each end
        /// ("abcdefgh" to "ab****gh").
        /// </summary>
        private static string MaskIdentityForLog(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return "(empty)";
            }

            var trimmed = value.Trim();
            if (trimmed.Length <= 2)
            {
                return new string('*', trimmed.Length);
            }

            if (trimmed.Length <= 4)
            {
                return trimmed.Substring(0, 1) + new string('*', trimmed.Length - 1);
            }

            return trimmed.Substring(0, 2) + new string('*', trimmed.Length - 4) + trimmed.Substring(trimmed.Length - 2);
        }

        /// <summary>
        /// Keeps at most the last six characters behind an ellipsis, so "ABCDEFGHIJ" becomes
        /// "...EFGHIJ" and "ABCD" becomes "...ABCD".
        /// </summary>
        private static string MaskSidForLog(string sid)
        {
            if (string.IsNullOrWhiteSpace(sid))
            {
                return "(empty)";
            }

            var trimmed = sid.Trim();
            var showLast = Math.Min(6, trimmed.Length);
            return "..." + trimmed.Substring(trimmed.Length - showLast);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetUsersBySIDS")]
        public UserInfo GetUserBySidNoCache(string sid)
        {
            Log.Debug(string.Format("GetUserBySidNoCache called by {0}", UserName));
            return GroupBLL.GetUserBySidNoCache(sid);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "UpdateUserZoneAssignment")]
        public void UpdateUserZoneAssignment(string sid, List<int> zonesIds, EUserZoneAssignmentType assignmentType, bool removeExistingAssignments)
        {
            Log.Debug(string.Format("UpdateUserZoneAssignment called by {0}", UserName));
            // All four arguments are forwarded; removeExistingAssignments decides in the business
            // layer whether current zone assignments are cleared first.
            GroupBLL.UpdateUserZoneAssignment(sid, zonesIds, assignmentType, removeExistingAssignments);
        }

        public string GetUserEmailFromActiveDirectory(string username, string sid)
        {
            Log.Debug(string.Format("FindUser called by {0}", UserName));
            // Searches the directory with the user name as filter and no credentials, then keeps
            // the first match whose SID equals the given one exactly; a miss returns null.
            var foundUser = GroupBLL.FindUsers(username, null, null).FirstOrDefault(u => u.SID == sid);

            return foundUser?.EMail;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetCommandTypeByName")]
        public Entities.CommandType GetCommandTypeByName(string name)
        {
            Log.Debug(string.Format("GetCommandTypeByName called by {0}", UserName));

            // The name is passed through unchanged; lookup and matching rules are the business
            // layer's.
            return BLL.CommandTypeBLL.GetCommandTypeByName(name);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetActivitiesByRequestId")]
        public List<Activity> GetActivitiesByRequestId(int requestId)
        {
            // The request id is included in the log entry so calls can be traced per request.
            Log.Debug(string.Format("GetActivitiesByRequestId({0}) called by {1}", requestId.ToString(), UserName));

            return ActivityBLL.GetActivitiesByRequestId(requestId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "Tickets")]
        public List<string> GetTicketTemplateFiles()
        {
            Log.Debug(string.Format("GetTicketTemplateFiles called by {0}", UserName));

            return TicketsBLL.GetTicketTemplateFiles();
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "Tickets")]
        public string LoadTemplateFileText(string fileName)
        {
            Log.Debug(string.Format("LoadTemplateFileText called by {0}", UserName));

            return TicketsBLL.LoadTemplateFileText(fileName);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "Tickets")]
        public List<KeyValuePair<String, String>> GetTextKeysAndDefaults(string templateFileText)
        {
            Log.Debug(string.Format("GetTextKeysAndDefaults called by {0}", UserName));

            return TicketsBLL.GetTextKeysAndDefaults(templateFileText);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "Tickets")]
        public String GetTemplateFileName(AlertConfig config)
        {
            Log.Debug(string.Format("GetTemplateFileName called by {0}", UserName));

            return TicketsBLL.GetTemplateFileName(config);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "Tickets")]
        public AlertConfig SetTemplateFileName(AlertConfig config, String fileName)
        {
            Log.Debug(string.Format("SetTemplateFileName called by {0}", UserName));

            return TicketsBLL.SetTemplateFileName(config, fileName);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "Tickets")]
        public List<KeyValuePair<string, string>> GetTemplateUserStrings(AlertConfig config)
        {
            Log.Debug(string.Format("GetTemplateUserStrings called by {0}", UserName));

            return TicketsBLL.GetTemplateUserStrings(config);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "Tickets")]
        public AlertConfig SetTemplateUserStrings(AlertConfig config, List<KeyValuePair<String, String>> userStrings)
        {
            Log.Debug(string.Format("SetTemplateUserStrings called by {0}", UserName));

            return TicketsBLL.SetTemplateUserStrings(config, userStrings);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetAlertConfigTypes")]
        public List<AlertConfigType> GetAlertConfigTypes()
        {
            Log.Debug(string.Format("GetAlertConfigTypes called by {0}", UserName));

            // The available types are scoped by the caller's effective SID.
            return AlertConfigBLL.GetAlertConfigTypes(CallerIdentity.GetEffectiveUserSid());
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddAlertConfig")]
        public Int32 AddAlertConfig(AlertConfig config)
        {
            // Name and SID are captured once, so the logged name and the one stored with the
            // configuration come from the same lookup.
            var caller = UserName;
            var callerSid = CallerIdentity.GetEffectiveUserSid();

            Log.Debug(string.Format("AddAlertConfig called by {0}", caller));

            return AlertConfigBLL.AddAlertConfig(config, callerSid, caller);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetAlertConfigById")]
        public AlertConfig GetAlertConfigById(Int32 alertconfig_id)
        {
            Log.Debug(string.Format("UpdateAlertConfig called by {0}", UserName));
            var callerSid = CallerIdentity.GetEffectiveUserSid();
            // The caller's SID goes with the id so the business layer can scope which
            // configurations this caller may read.
            return AlertConfigBLL.GetAlertConfigById(alertconfig_id, callerSid);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "UpdateAlertConfig")]
        public AlertConfig UpdateAlertConfig(AlertConfig config)
        {
            var caller = UserName;
            var callerSid = CallerIdentity.GetEffectiveUserSid();

            Log.Debug(string.Format("UpdateAlertConfig called by {0}", UserName));

            // As with AddAlertConfig, the caller's SID and name are passed alongside the changed
            // configuration.
            return AlertConfigBLL.UpdateAlertConfig(config, callerSid, caller);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetAlertConfigTypes")]
        public List<AlertOutcomeType> GetAlertOutcomeTypes()
        {
            Log.Debug(string.Format("GetAlertOutcomeTypes called by {0}", UserName));

            return AlertsBLL.GetAlertOutcomeTypes();
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetAlertDataForAllAlerts")]
        public List<AlertConfig> GetAlertDataForAllAlerts()
        {
            Log.Debug(string.Format("GetAlertDataForAllAlerts called by {0}", UserName));

            // The result is restricted by the caller's effective SID.
            return AlertConfigBLL.GetAlertDataForAllAlerts(CallerIdentity.GetEffectiveUserSid());
        }

        #endregion
    }
}
