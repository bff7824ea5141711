/*
 * Master page for the main application views. It sets the logo and debug script paths, shows
 * license banners, labels the current user and picks the view that opens first. OnInit may
 * redirect once using a session value. Page_Load fills the user label, checks the metered license
 * and may schedule a feedback prompt. OnPreRender chooses the default action and registers the
 * client startup scripts. The navigation methods find an Action by name in the user's
 * configuration spaces, falling back to the legacy-name map. They record the action in
 * UserNavigationRegister under windowGuid and ask the hosting MainPage to load or reset the view.
 */
namespace TormeVan
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.UI;

    using TormeVan.PelroRix;
    using TormeVan.Common.SessionHelper;
    using TormeVan.Security;
    using TormeVan.CommonUI;

    using System.Web.UI.WebControls;
    using System.Data;
    using System.Timers;
    using System.Threading.Tasks;
    using Common;

    public partial class MainMaster : MasterPage
    {

        #region MemberVariables
        /// <summary>
        /// Parsed window id, filled lazily by WindowGuid from the hidden field. Guid.Empty means
        /// not parsed yet. The navigation methods use this field directly as their
        /// UserNavigationRegister key, not the property.
        /// </summary>
        Guid windowGuid = Guid.Empty;

        #region Provisional Code for Transitioning Quickview Report Names
        /// <summary>
        /// Maps old report and quickview action names to current ones. mapOldActionToNew reads it
        /// only after a lookup by the given name finds nothing. Keys use the default case-sensitive
        /// comparer. Several old names share one target, e.g. both HealthCheckMediaStatus and
        /// StorageOccupancyStatus resolve to StorageOccupancyServers. Being static, one instance
        /// serves every request.
        /// </summary>
        static Dictionary<string, string> LegacyReportNameMap = new Dictionary<string, string>()
        {
            { "BackupHealthSaved", "HealthCheckBackupHealth" },
            { "BackupHealthTrends", "HealthCheckBackupHealthTrends" },
            { "HealthCheckJobTrendsCF", "HealthCheckConsecutiveFailures" },
            { "RestoreHealthSaved", "HealthCheckRestoreHealth" },
            { "HealthCheckOccupancyTrends", "StorageOccupancyTrends" },
            { "HealthCheckDriveUtilization", "StorageDriveUtilization" },
            { "HealthCheckMediaStatus", "StorageOccupancyServers" },
            { "StorageOccupancyStatus", "StorageOccupancyServers" },
            { "HealthCheckMediaClients", "StorageOccupancyClients" },
            { "HealthCheckBackupMediaTrends", "StorageBackupMediaTrends" },
            { "LargestClientsSaved", "LargestClients" },
            { "LargestServersSaved", "LargestServers" },
            { "LargestTargetsSaved", "LargestTargets" },
            { "VisionVMProtectedAssets", "VirtualMachinesVMProtectionAnalysis" },
            { "VMBackupHealthSaved", "VirtualMachinesVMBackupHealth" },
            { "VMProblemBackupSuccess", "VirtualMachinesVMRecoveryPoints" },
            { "HealthCheckVMTrends", "VirtualMachinesVMTrends" },
            { "VisionCrowdedDatastores", "VirtualMachinesTopDatastoreUsage" },
            { "VisionCapacityTrends", "VirtualMachinesDatastoreUsageTrends" },
            { "VisionMostUsedVolumes", "StorageMostUsedVolumes" },
            { "VisionBackupPerformance", "VirtualMachinesWorstPerformingVMClients" },
            { "ProblemBackupActivity", "HealthCheckBackupActivity" },
            { "ProblemBackupFailures", "HealthCheckBackupFailures" },
            { "ProblemRestoreActivity", "HealthCheckRestoreActivity" },
            { "ProblemRestoreFailures", "HealthCheckRestoreFailures" },
            { "ProblemBackupErrorTrends", "HealthCheckBackupErrorTrends" },
            { "ProblemOrphans", "HealthCheckOrphans" },
            { "VMProblemBackupActivity", "VirtualMachinesVMBackupActivity" },
            { "VMProblemBackupFailures", "VirtualMachinesVMBackupFailures" },
            { "DPMRecoveryPointSummary", "HealthCheckDPMRecoveryPointSummary" },
            { "DPMRecoveryPointStatus", "HealthCheckDPMRecoveryPointStatus" },
            { "PolicyConfiguration", "PoliciesPolicyConfiguration" },
            { "PolicyClients", "PoliciesPolicyClients" },
            { "TSMPolicyConfiguration", "PoliciesTSMConfiguration" },
            { "TSMPolicyClients", "PoliciesTSMClients" },
            { "NBUPolicyConfiguration", "PoliciesNBUConfiguration" },
            { "NBUPolicyClients", "PoliciesNBUClients" },
            { "PolicyChanges", "PoliciesChangeAnalysis" },
            { "NBUSLPConfiguration", "PoliciesNBUSLPConfiguration" },
            { "NBUDataLifecycle", "PoliciesNBUSLP" },
            { "NBUDataLifecycleBar", "PoliciesNBUSLPTrends" },
            { "VMAssets", "VirtualMachinesVMConfiguration" },
            { "VMwareZones", "VirtualMachinesVMwareEnvironments" },
            { "ProblemSLA", "SLAImpacts" },
            { "SLAChargeback", "OperationsChargeback" },
            { "AdminSLA", "SLAConfig" },
            { "All Updates" , "OperationsDataCollection" },
            { "DataCollectionAlertsReport", "OperationsDataCollectionAlertActivity" },
            { "DataCollectionStatus", "OperationsDataCollectionServers" },
            { "Servers", "OperationsBackupServers" },
            { "ServerActivityReport", "OperationsServerActivity" },
            { "Schedules", "OperationsSchedules" },
            { "Scheduled_Actions", "OperationsScheduledActions" },
            { "ScheduledReportManagement", "OperationsScheduledReportManagement" },
            { "BackupClients", "OperationsBackupClients" },
            { "EditSavedAlert", "OperationsAlertConfig" },
            { "CustomSqlReport", "AdminSQLQueries" }
        };
        #endregion

        #endregion
        #region Public Properties

        /// <summary>
        /// Returns the window id sent back in WindowGuidInputMaster, which the startup script in
        /// OnPreRender fills on the client.
        /// </summary>
        public Guid WindowGuid
        {
            get
            {
                // Parses only while nothing is cached, so an empty field returns Guid.Empty and is
                // tried again on the next read. Text that is not a GUID makes the Guid constructor
                // throw FormatException.
                if (!string.IsNullOrEmpty(this.WindowGuidInputMaster.Value) && windowGuid == Guid.Empty)
                { windowGuid = new Guid(this.WindowGuidInputMaster.Value); }
                return windowGuid;
            }
        }

        /// <summary>
        /// Exposes the configured browser name, read from ApplicationConfiguration on every access.
        /// </summary>
        public string CurrentBrowserCssClass
        {
            get
            {
                return ApplicationConfiguration.Instance.BrowserName;
            }
        }

        /// <summary>
        /// Tri-state cache: null until the first read of IsFavoriteReportsEnabled, so the
        /// configuration is queried at most once per page instance.
        /// </summary>
        private bool? _isFavoriteReportsEnabled = null;
        public bool IsFavoriteReportsEnabled
        {
            get
            {
                if (!_isFavoriteReportsEnabled.HasValue)
                {
                    _isFavoriteReportsEnabled = GetIsFavoriteReportsEnabled();
                }
                return _isFavoriteReportsEnabled.Value;
            }
        }
        /// <summary>
        /// True only when the "FavoriteReports" parameter parses as a boolean and is true.
        /// bool.TryParse ignores case and surrounding whitespace, so " TRUE " enables it. A
        /// missing, empty or non-boolean value gives false.
        /// </summary>
        private bool GetIsFavoriteReportsEnabled()
        {
            string configKey = "FavoriteReports";
            bool configKeyVal;
            if (bool.TryParse(ClientExecutorHolder.Holder.Client.GetConfigParam(configKey, false), out configKeyVal) && configKeyVal)
            { return true; }
            else
            { return false; }
        }

        /// <summary>
        /// Same caching pattern as above, for the top-right menu feature switch.
        /// </summary>
        private bool? _isTopRightMenuEnabled = null;
        public bool IsTopRightMenuEnabled
        {
            get
            {
                if (!_isTopRightMenuEnabled.HasValue)
                {
                    _isTopRightMenuEnabled = FeatureSwitchHelper.IsTopRightMenuEnabled;  // looks up value during initialization for the page load
                }
                return _isTopRightMenuEnabled.Value;
            }
        }

        /// <summary>
        /// Only the feature switch is cached here.
        /// </summary>
        private bool? _isSupportTicketIntegrationEnabled = null;
        public bool IsSupportTicketIntegrationEnabled
        {
            get
            {
                if (!_isSupportTicketIntegrationEnabled.HasValue)
                {
                    _isSupportTicketIntegrationEnabled = FeatureSwitchHelper.IsSupportTicketIntegrationEnabled;  // looks up value during initialization for the page load
                }
                // The administrator role check is not cached, so every read calls the client for
                // the current user's most privileged role.
                return (_isSupportTicketIntegrationEnabled.Value && ClientExecutorHolder.Holder.Client.GetMostPrivilegedRoleForCurrentUser() == ERole.Administrator);
            }
        }

        /// <summary>
        /// Unlike the support-ticket flag, the whole combined result is cached, including the role
        /// and upgrade checks.
        /// </summary>
        private bool? _isRdcBulkUpgradeEnabled = null;
        public bool IsRdcBulkUpgradeEnabled
        {
            get
            {
                if (!_isRdcBulkUpgradeEnabled.HasValue)
                {
                    // && short-circuits, so the role lookup and the upgrade check run only when
                    // the switch is on.
                    _isRdcBulkUpgradeEnabled = FeatureSwitchHelper.IsRdcBulkUpgradeEnabled && ClientExecutorHolder.Holder.Client.GetMostPrivilegedRoleForCurrentUser() == ERole.Administrator && ClientExecutorHolder.Holder.Client.IsRdcUpgradeRequired();
                }
                return _isRdcBulkUpgradeEnabled.Value;
            }
        }

        /// <summary>
        /// Static, so one value is shared by every request and page instance in the application
        /// domain.
        /// </summary>
        public static bool IsLicenseBarEnabled { get; set; }

        #endregion
        #region Event Handelers

        /// <summary>
        /// Runs before the master's controls are initialised and before the page's own init work
        /// completes.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
	        // Use the non-minified scripts when debugging is enabled.
	        if (Context != null && Context.IsDebuggingEnabled 
                && ScriptManager1 != null && ScriptManager1.Scripts != null)
            {
                // With debugging on, each registered script path is rewritten. "x.min.js" becomes
                // "x.js", and a "$rev_id$" token becomes "id=" plus a random number. For example,
                // "app.min.js?$rev_id$" turns into something like "app.js?id=48213", a different
                // query value on each request.
                foreach (var item in ScriptManager1.Scripts)
                {
                    if (item != null && item.Path != null)
                    {
                        if (item.Path.Contains(".min.js"))
                        { item.Path = item.Path.Replace(".min.js", ".js"); }
                        if (item.Path.Contains("$rev_id$"))
                        { item.Path = item.Path.Replace("$rev_id$", string.Format("id={0}", new Random().Next())); }
                    }
                }
            }

            // The logo is set before a possible redirect below.
            SetCustomWhiteLogo();

            // A value left in session under "ForceRedirect" is appended to the current URL as
            // extra query text. It is removed first, so the redirected request does not redirect
            // again.
            if (Session != null && Session["ForceRedirect"] != null)
            {
                string strForceRedirect = (string)Session["ForceRedirect"];
                Session.Remove("ForceRedirect");
                string strRedirect = this.Request.RawUrl;
                // Adjusts the query separator before appending. With no query, "/Main.aspx"
                // becomes "/Main.aspx?&" followed by the session value.
                if (strRedirect.Contains("?&"))
                { strRedirect = strRedirect.Replace("?&", "?"); }
                else if (strRedirect.Contains("?")) { strRedirect = strRedirect.Replace("?", "?&"); }
                else { strRedirect += "?&"; }
                this.Response.Redirect(strRedirect + strForceRedirect);
                return; // no need to call base.Init() - we are redirecting to the same page.
            }
            // Reached only when no redirect happened. The async postback error handler is attached
            // after base initialisation.
            base.OnInit(e);
            ScriptManager1.AsyncPostBackError += new EventHandler<AsyncPostBackErrorEventArgs>(ScriptManager1_AsyncPostBackError);
        }

        /// <summary>
        /// Sets the product logo based on the logo setting
        /// </summary>
        private void SetCustomWhiteLogo()
        {
            // A non-empty "ProductLogo" image URL shows the custom ImageLogo and hides the default
            // logo element. An empty result does the reverse.
            try
            {
                string productLogo = ClientExecutorHolder.Holder.Client.GetImage("ProductLogo", false);

                if (!string.IsNullOrEmpty(productLogo))
                {
                    ImageLogo.ImageUrl = productLogo;
                    ImageLogo.Attributes.CssStyle["display"] = "block";
                    NewLayoutImageLogo.Attributes.CssStyle["display"] = "none";
                }
                else
                {
                    ImageLogo.Attributes.CssStyle["display"] = "none";
                    NewLayoutImageLogo.Attributes.CssStyle["display"] = "block";
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so the logos keep whatever display state
                // the markup gave them.
                global::Common.Log.Error("Error setting product logo", ex);
            }
        }

        /// <summary>
        /// Handles errors thrown during partial postbacks so the client receives a message instead
        /// of a failed request.
        /// </summary>
        private void ScriptManager1_AsyncPostBackError(object sender, AsyncPostBackErrorEventArgs e)
        {
            if (e != null && e.Exception != null)
            {
                // The exception is registered as ignored, and its message becomes the text the
                // ScriptManager returns to the browser.
                Global.RegisterIgnoredException(e.Exception);
                ScriptManager1.AsyncPostBackErrorMessage = e.Exception.Message;
                // Traces a timestamp, the message and the stack trace, writing "UNKNOWN" for
                // either one when it is empty.
                System.Diagnostics.Trace.WriteLine(DateTime.Now.ToString() + " - " + (string.IsNullOrEmpty(e.Exception.Message) ? "UNKNOWN" : e.Exception.Message) + " at:\n" + (string.IsNullOrEmpty(e.Exception.StackTrace) ? "UNKNOWN" : e.Exception.StackTrace));
            }
            else
            { ScriptManager1.AsyncPostBackErrorMessage = Resources.Exceptions.UnknownException; }
        }

        /// <summary>
        /// Runs late in the lifecycle, after Page_Load and any navigation handlers, so the
        /// decisions below see the final user and configuration state.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Change the body element's class depending on the user's configured theme
            if (ClientExecutorHolder.Holder.Client.GetDarkModeFlagForCurrentUser())
            {
                // Dark mode is applied by swapping the default theme class name in the body's
                // class attribute for the dark one.
                bodyElement.Attributes["class"] = bodyElement.Attributes["class"].Replace("selrifen-theme-default", "selrifen-theme-dark");
            }

            // KB927917
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "KB927917", "window.onerror = function(msg, url, line) {\r\n" +
                    "                    if (msg.indexOf('KB927917') >= 0)\r\n" +
                    "                        return true;\r\n" +
                    "                    return false;\r\n" +
                    "                };", true);

            // On document ready, copies the client-side window id into the hidden field, so the
            // next postback carries it to WindowGuid.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "MasterPageWindowGuid",
                        "$(function() { $('#" + this.WindowGuidInputMaster.ClientID + "').val($.xhrPool.windowGuid); });", true);
            // Read once and reused for both the license banner and the default-view choice below.
            ERole currentUserRole = ClientExecutorHolder.Holder.Client.GetMostPrivilegedRoleForCurrentUser();
            
            // Set only when no default view can be found and the top-right menu is enabled.
            bool showManageLicenseDialog = false;
            if (currentUserRole == ERole.Administrator || currentUserRole == ERole.Operator)
            {
                // The banner is cleared on every render and then shown again only if a check below
                // fails.
                licenseKeyErrorText.Visible = false;
                licenseKeyErrorText.InnerHtml = string.Empty;                
                // Accounts licensed with a non-product (metering) key show an expiry banner when
                // the product license check fails.
                if (ClientExecutorHolder.Holder.Client.IsLicensedWithNonProductKey())
                {
                    if (!ClientExecutorHolder.Holder.Client.IsLicensed())
                    {
                        licenseKeyErrorText.Visible = true;
                        licenseKeyErrorText.InnerHtml = string.Format("Selrifen metering license has expired. Please contact support@vendor.example.<br />");
                    }
                }
                else
                {
                    // If no license expiry days are available in session then make sure we re-load them.
                    // This happens when the user first logs in.
                    if (ModuleLicenseUtil.CachedExpiringDays.GetValueOrDefault() <= 0)
                    {
                        // GetValueOrDefault turns a missing cache into 0, so both a missing value
                        // and an expired value trigger a reload.
                        ModuleLicenseUtil.LoadAndCacheUserUIConfiguration(false);
                    }
                    ShowBannerIfLicenseIsExpired();
                }
            }

            // Client layout initialisation, registered on every render.
            string strInitScript = "Selrifen.Utils.CreateMainLayout();Selrifen.Utils.ShowIENotificationBar();";
            ScriptManager.RegisterStartupScript(this, this.GetType(), "MainLayoutScript", strInitScript, true);

            /*Find the target view*/
            Action defaultAction = null;

            // Restricted users see only the actions of the first space. The action whose
            // ReportGUID parameter matches the user's last accessed report is preferred; otherwise
            // the first action is used.
            if (currentUserRole == ERole.RestrictedUser)
            {
                // An empty Spaces array yields null here, which leads to the no-report redirect
                // below.
                var actions = UserConfig.Current.Configuration.Spaces.Length > 0 ? UserConfig.Current.Configuration.Spaces[0].Actions : null;
                if (actions != null && actions.Length > 0)
                {
                    string currentUser = SelrifenIdentity.GetUserName();
                    // Finds the user by case-insensitive name. An unknown user gives a null report
                    // GUID, which skips straight to the first-action fallback.
                    var currentUserEntity = ClientExecutorHolder.Holder.Client.GetUserList().Where(user => string.Equals(currentUser, user.Name, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
                    Guid? lastAccessedReportGUID = currentUserEntity?.LastAccessedReportGuid;

                    if (lastAccessedReportGUID != null)
                    {
                        // Both loops stop once defaultAction is set. A match whose name does not
                        // resolve in the spaces leaves it null, so the search continues.
                        for (int i = 0; defaultAction == null && i < actions.Length; i++)
                        {
                            if (actions[i].Params != null)
                            {
                                for (int j = 0; defaultAction == null && j < actions[i].Params.Length; j++)
                                {
                                    if (actions[i].Params[j].Name == "ReportGUID")
                                    {
                                        // GUIDs are compared as case-insensitive strings, so
                                        // upper- and lower-case hex forms of the same value match.
                                        if (string.Equals(actions[i].Params[j].Value, lastAccessedReportGUID.Value.ToString(), StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            defaultAction = UMPConfigurationManager.GetActionByNameInSpaces(actions[i].Name, UserConfig.Current.Configuration);
                                        }
                                    }

                                }
                            }
                        }
                    }

                    if (defaultAction == null)
                    {
                        // Fallback to the first action of the first space, looked up again by
                        // name.
                        defaultAction = UMPConfigurationManager.GetActionByNameInSpaces(actions[0].Name, UserConfig.Current.Configuration);
                    }
                }
                else
                {
                    // default report has been deleted
                    HttpContext.Current.Response.Redirect("~/NoReportAvailable.aspx");
                }
            }
            else
            {
                // For other roles, the first enabled action with a "DefaultReport" parameter equal
                // to exactly "true" wins. Once found, the inner conditions skip the remaining
                // spaces.
                foreach (Space space in UserConfig.Current.Configuration.Spaces)
                {
                    for (int i = 0; i < space.Actions.Length && defaultAction == null; i++)
                    {
                        if (space.Actions[i].Enabled && space.Actions[i].Params != null)
                        {
                            for (int j = 0; j < space.Actions[i].Params.Length && defaultAction == null; j++)
                            {
                                if (space.Actions[i].Params[j].Name == "DefaultReport" && space.Actions[i].Params[j].Value == "true")
                                {
                                    defaultAction = UMPConfigurationManager.GetActionByNameInSpaces(space.Actions[i].Name, UserConfig.Current.Configuration);
                                }
                            }
                        }
                    }
                }
                
                // Under the newer license model, the first enabled action of the first space that
                // has one is used instead.
                if (defaultAction == null && ModuleLicenseUtil.GetLicenseModules().IsLicenseV2())
                {
                    defaultAction = UserConfig.Current.Configuration.Spaces.Select(space => space.Actions.FirstOrDefault(action => action.Enabled)).FirstOrDefault(action => action != null);
                }

                // With nothing selected, the top-right menu layout opens the license dialog and
                // leaves the view empty. The older layout falls back to the general settings
                // action.
                if (defaultAction == null)
                {
                    if (IsTopRightMenuEnabled)
                    {
                        showManageLicenseDialog = true;
                    }
                    else
                    {
                        defaultAction = UMPConfigurationManager.GetActionByNameInSpaces("AdminGeneralSettings", UserConfig.Current.Configuration);
                    }
                }
            }
            // Tells client script which view to open first. It gets an empty string when no action
            // was chosen. A new Guid key per call keeps the ScriptManager from collapsing this
            // registration with any other.
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), Guid.NewGuid().ToString(),
                        string.Format("window.IsAppFrameNewDesign = true; window.DefaultViewName = '{0}'", defaultAction == null ? string.Empty : defaultAction.Name), true);
            // Mounts the client app on the left navigation and top-right menu containers from a 1
            // ms timeout, after the current script finishes.
            ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString(),
                        string.Format("setTimeout(function() {{ SelrifenApp('{0}');}}, 1);", LeftNavContainer.ClientID), true);
            ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString(),
                        string.Format("setTimeout(function() {{ SelrifenApp('{0}');}}, 1);", TopRightMenuContainer.ClientID), true);

            if (showManageLicenseDialog)
            {
                // Opens the license modal through the Vue instance stored on the top-right menu
                // element. The 1000 ms delay runs it well after the 1 ms mount calls above.
                strInitScript = string.Format("setTimeout(function() {{ {0};}}, 1000);",
                        "let vue = $('[data-id=\"TopRightMenuContainer\"]').data('vue');" +
                        "vue.$refs.selrifenManageLicensesModal.open();");
                ScriptManager.RegisterStartupScript(this, this.GetType(), Guid.NewGuid().ToString(), strInitScript, true);
            }


            // The unsupported-browser message is hidden unless this check fails.
            if (!ApplicationConfiguration.isSupportedBrowser())
            {
                this.unsupportedMsg.Visible = true;
            }
            var versions = ClientExecutorHolder.Holder.Client.GetVersionsEx();
            // Item1 of the version tuple is trimmed and prefixed, so " 10.2 " is shown as "v10.2".
            // An empty value leaves the label unchanged.
            if (!string.IsNullOrEmpty(versions.Item1))
            {
                ProductVersionValue.Text = "v" + versions.Item1.Trim();
            }
        }

        /// <summary>
        /// Checks the cached expiring days up to four times, reloading between checks, and shows
        /// the banner only if all four fail.
        /// </summary>
        private void ShowBannerIfLicenseIsExpired()
        {
            // Trace with days stuck at 0: i=0, 1 and 2 each wait and reload, then i=3 shows the
            // banner. A null cache counts as 1 through GetValueOrDefault(1), so it ends the loop
            // without a banner.
            for (int i = 0; i <= 3; i++)
                {
                    // At least one nonzero product has a valid license.
                    if (ModuleLicenseUtil.CachedExpiringDays.GetValueOrDefault(1) > 0)
                    { break; }
                    // Retry data load for max number of retries, waiting 3 seconds after each attempt.
                    else if (i < 3)
                    {
                        // Blocks the request thread for 3 seconds per retry, up to 9 seconds in
                        // total before rendering continues.
                        Task.Delay(TimeSpan.FromSeconds(3.0)).GetAwaiter().GetResult();
                        ModuleLicenseUtil.LoadAndCacheUserUIConfiguration(false);
                    }
                    // Show license expired message.
                    else
                    {
                        licenseKeyErrorText.Visible = true;
                        licenseKeyErrorText.InnerHtml = "One or more of your license keys has expired. Please contact support@vendor.example.<br />";
                    }
                }
        }

        /// <summary>
        /// Obtains the user name without domain.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <returns></returns>
        private string GetUserNameWithoutDomain(string user)
        {
            // Blank or whitespace input gives an empty string, which Page_Load then shows as "?"
            // initials.
            if (string.IsNullOrWhiteSpace(user))
            { return string.Empty; }
            // Only the first backslash splits the name: "CORP\\jdoe" gives "jdoe", and "a\\b\\c"
            // gives "b\\c".
            int index = user.IndexOf("\\");
            if (index < 0)
            { return user; }
            return user.Substring(index + 1);
        }

        /// <summary>
        /// Runs on every request, including postbacks, before OnPreRender picks the default view.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Client-side master initialisation runs from the body's onload attribute.
            this.bodyElement.Attributes.Add("onload", "Selrifen.Actions.LoadMainMaster();");
            
            /* Current User */
            var userName = SelrifenIdentity.GetUserName();
            
            // Falls back to the HTTP context identity name when the application's own identity
            // lookup returns nothing.
            if (string.IsNullOrWhiteSpace(userName))
            {
                userName = HttpContext.Current?.User?.Identity?.Name ?? string.Empty;
            }

            txtCurrentUser2.Text = GetUserNameWithoutDomain(userName);
            if (!string.IsNullOrWhiteSpace(txtCurrentUser2.Text))
            {
                // Initials are the first and last characters of the domain-less name, so "jdoe"
                // shows "je" and a one-letter name repeats its letter.
                txtCurrentUserAbrev.InnerText = $"{txtCurrentUser2.Text.First()}{txtCurrentUser2.Text.Last()}";
            }
            else
            {                                
                txtCurrentUserAbrev.InnerText = "?";
            }

            bool isLicensedWithProductKey = ClientExecutorHolder.Holder.Client.IsLicensed();
            bool isLicensedWithNonProductKey = ClientExecutorHolder.Holder.Client.IsLicensedWithNonProductKey();

            // Redirects when only the metered key is active and the product license check fails.
            // Response.Redirect ends the response by default.
            if (!isLicensedWithProductKey && isLicensedWithNonProductKey)
            {
                HttpContext.Current.Response.Redirect("~/AwsMeterExpired.aspx");
            }
            
            /* Refresh the current view */
            if (IsPostBack)
            {
                ((MainPage)this.Page).LoadPage(null);
            }

            // Session state must be initialised before the container and the user SID are used for
            // the feedback check.
            SessionHelper.EnsureInitialized(false);
            string userSid = SelrifenIdentity.GetUserSid();
            var container = SessionHelper.Container;
            // The prompt needs both the session container and the client to allow it for this
            // user's SID.
            if (container != null && container.CanPrompt(userSid))
            {
                var auth = ClientExecutorHolder.Holder.Client;
                if (auth.CanRequestFeedback(userSid))
                {
                    int popupDelay;
                    string popupDelaySetting = "";
                    // A failed configuration read is swallowed and leaves the setting empty, which
                    // the parse below treats as the default.
                    try
                    {
                        popupDelaySetting = auth.GetConfigParam("FeedbackPopupDelay", false);
                    }
                    catch (Exception)
                    {
                    }
                    // A missing or non-numeric "FeedbackPopupDelay" falls back to 60. The value is
                    // in seconds and is turned into milliseconds, so "30" gives 30000.
                    if (!int.TryParse(popupDelaySetting, out popupDelay))
                    {
                        popupDelay = 60;
                    }
                    popupDelay *= 1000;

                    ScriptManager.RegisterStartupScript(this, this.GetType(), "PromptUserFeedback",
                        "setTimeout(function() { Selrifen.Utils.PromptUserFeedback();} ," + popupDelay.ToString() + ");",
                        true);
                }
            }
        }

        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// History navigation is handled only during an async postback. A full postback returns at
        /// once.
        /// </summary>
        protected void ScriptManager1_Navigate(object sender, HistoryEventArgs e)
        {
            if (!ScriptManager1.IsInAsyncPostBack) { return; }

            /* Check if we are trying to go directly to a view */
            string strTargetView = e.State["TargetView"];
            if (!string.IsNullOrEmpty(strTargetView))
            {
                // Any TargetView other than "customreportviewaction" (compared trimmed and
                // lower-cased) is a plain action name.
                if (strTargetView.Trim().ToLowerInvariant() != "customreportviewaction")
                {
                    this.NavigateToActionInSpaces(strTargetView);
                }
                else
                {
                    // The saved-report editor is loaded first. If the "Ticket" state holds a saved
                    // report GUID, the view is then replaced by the custom report view.
                    this.NavigateToActionInSpaces("EditSavedReport");

                    string savedReportGuidString = e.State["Ticket"];
                    if (string.IsNullOrEmpty(savedReportGuidString)) { return; }

                    // The Ticket value must be GUID text, or the Guid constructor throws. An
                    // unknown GUID returns with the editor still shown.
                    SavedReport savedReport = ClientExecutorHolder.Holder.Client.GetSavedReportByGuid(new Guid(savedReportGuidString));
                    if (savedReport == null) { return; }

                    Report report = ClientExecutorHolder.Holder.Client.GetReportById(savedReport.reportderivedtype_id);
                    this.RedirectToCustomReport(report, savedReport.savedreport_name);
                    return;
                }
            }
            else
            {
                // Without a target view, the action recorded for this window in the register is
                // loaded again.
                Action action = UserNavigationRegister.GetAction(windowGuid).Action;
                NavigateToActionInSpaces(action.Name);
            }
        }

        /// <summary>
        /// Null or disabled actions are ignored silently. Otherwise the action becomes the window's
        /// recorded action before the page loads and refreshes it.
        /// </summary>
        public void NavigateToActionInSpaces(Action action)
        {
            if (action != null && action.Enabled)
            {
                ActionStack act = new ActionStack(action, string.Empty);
                UserNavigationRegister.SetAction(windowGuid, act);
                ((MainPage)this.Page).LoadPage(action);
                ((MainPage)this.Page).RefreshPane();
                // The title is "<label> - <product name>", where the label is TabLabel when
                // present and Title otherwise.
                this.Page.Title = string.Format("{0} - {1}",
                    !string.IsNullOrEmpty(action.TabLabel) ? action.TabLabel : action.Title,
                    ModuleLicenseUtil.GetProductName());
            }
        }

        public void NavigateToActionInSpaces(string actionName)
        {

            // Whitespace-only names are ignored.
            if (actionName.Trim().Length > 0)
            {
                Action action = UMPConfigurationManager.GetActionByNameInSpaces(actionName, UserConfig.Current.Configuration);
                
                // Code for Transitioning Quickview Names
                if ( null == action )
                {
                    // Example: "ProblemSLA" is not a current action name, so it is retried as
                    // "SLAImpacts". Names absent from the map are logged and dropped.
                    string mappedActionName = mapOldActionToNew(actionName);
                    if ( string.IsNullOrEmpty(mappedActionName) )
                    {
                        global::Common.Log.Error("Target view - " + actionName + " - cannot be found, unable to load requested report.");
                        return;
                    }
                    action = UMPConfigurationManager.GetActionByNameInSpaces(mappedActionName, UserConfig.Current.Configuration);
                    // If the mapped name does not resolve either, the null action is ignored by
                    // the overload above.
                    NavigateToActionInSpaces(action);
                }
                else 
                { NavigateToActionInSpaces(action); }
            }
        }

        /// <summary>
        /// When a user posts back, and navigates to a saved custom report that has UI control parameters, we want to
        /// set CustomReportViewAction as the current view. Doing so enables the saved UI control selections to be displayed to the user,
        /// and sets the context for URL tokenized reports.
        /// </summary>
        public void RedirectToCustomReport(Report rpt, string savedReportName)
        {
            // Builds a synthetic action that is not in the user configuration. Its parameters
            // carry the report's derived type id and GUID for the custom report view.
            Action customReportAction = new Action()
            {
                Command = "show",
                Name = "CustomReportViewAction",
                ViewName = "CustomReportView",
                Enabled = true,
                Title = "Custom Report: " + savedReportName
            };
            Param rptDerivedTypeParam = new Param()
            { Name = "reportderivedtype_id", Value = rpt.Id.ToString() };
            Param rptGUIDParam = new Param()
            { Name = "ReportGUID", Value = rpt.GUID.ToString() };
            customReportAction.Params = new[] { rptDerivedTypeParam, rptGUIDParam };
            ActionStack act = new ActionStack(customReportAction, string.Empty);
            // Recorded so that later history navigation without a target view returns to this
            // custom view.
            UserNavigationRegister.SetAction(windowGuid, act);
            this.Page.Title = string.Format(@"{0} - {1}", customReportAction.Title, ModuleLicenseUtil.GetProductName());
            ((MainPage)this.Page).ResetActiveView(act);
        }

        /// <summary>
        /// Finds the related-report group for a report GUID and records the first quickview action
        /// whose first parameter equals that GUID (case-insensitive) as the window's current
        /// action.
        /// </summary>
        public void MatchNavigationPaneToCurrentView(Guid reportGUID)
        {
            // An empty GUID ends the method with no lookup.
            if (reportGUID == Guid.Empty) { return; }
            RelatedReportsNavigation reportsNavigation = RelatedReportsNavigation.GetRelatedReportsNavigation(reportGUID, UserConfig.Current.Configuration);
            if ( reportsNavigation != null && !string.IsNullOrEmpty(reportsNavigation.RelatedGroup))
            {
                foreach ( Action quickViewAction in reportsNavigation.RelatedReportActions )
                {
                    if ( quickViewAction.Params != null 
                        && quickViewAction.Params.Length > 0
                        && string.Equals(quickViewAction.Params[0].Value, reportGUID.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        Action thisAction = UMPConfigurationManager.GetActionByNameInSpaces(quickViewAction.Name, UserConfig.Current.Configuration);
                        // If the matching configured action is missing or disabled, the search
                        // stops and nothing is recorded.
                        if (thisAction == null || !thisAction.Enabled)
                        {
                            break;
                        }
                        UserNavigationRegister.SetAction(windowGuid, new ActionStack(thisAction, ""));
                        this.Page.Title = string.Format(@"{0} - {1}", thisAction.Title, ModuleLicenseUtil.GetProductName());
                        return;
                    }
                }                
            }
        }
        #region Header Buttons
        /// <summary>
        /// Redirecting with endResponse false plus CompleteRequest skips the rest of the request
        /// pipeline without aborting the thread.
        /// </summary>
        public void txtCurrentUser_OnClick(object sender, EventArgs args)
        {
            this.Response.Redirect("~/Login.aspx", false);
            this.Context.ApplicationInstance.CompleteRequest();
        }

        public void imgSupportPortal_OnClick(object sender, EventArgs args)
        {
            // The ScriptManager history state string is logged before leaving, giving the
            // help-click log the user's current view state.
            string stateString = ScriptManager.GetCurrent(this.Page).GetStateString();
            ClientExecutorHolder.Holder.Client.LogHelpButtonClick(stateString);
            // endResponse is false, so the rest of the page lifecycle still runs after the
            // redirect header is set.
            this.Response.Redirect("https://support-portal.example/s/", false);
        }
        #endregion

        #region Provisional Code for Transitioning Quickview Names
        public string mapOldActionToNew(string actionName)
        {
            // Exact, case-sensitive match. Unknown names return an empty string, which callers
            // test with IsNullOrEmpty.
            if (LegacyReportNameMap.ContainsKey(actionName))
            {
                return LegacyReportNameMap[actionName];
            }
            else { return ""; }
        }
        #endregion
        #endregion
    }
}
