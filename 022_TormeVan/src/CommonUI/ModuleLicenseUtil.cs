/*
 * Works out what the installed product licenses allow and turns that into static flags, limits and
 * UI settings for the web app. GetLicenseModules builds the license-module object from the
 * non-empty product keys and an optional mode value. CacheManager caches that object per session
 * under the key "ModuleLicenseUtil.GetLicenseModules". InitializeUi must run first: it stores that
 * object in cachedModules and derives every Cached* value from it, and CachedIsModuleSpecEnabled
 * and EnableDisableUi then read that state. EnableDisableUi switches UI spaces and actions on or
 * off, trims wizard steps and swaps dashboard reports the entitlement does not permit.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using Selrifen.Licensing;
using TormeVan.PelroRix;
using TormeVan.Common;
using Common;

namespace TormeVan.CommonUI
{
    public static class ModuleLicenseUtil
    {
        /// <summary>
        /// Stays null until InitializeUi assigns it. CachedIsModuleSpecEnabled throws while it is
        /// null, and LogExpiredLicense logs that it is null instead of reading it.
        /// </summary>
        private static Selrifen.Licensing.LicenseModules cachedModules = null;

        /// <summary>
        /// Set only by InitializeUi. It is Int32.MaxValue under non-product-key licensing, the
        /// license's Units when a product license exists, and 0 otherwise.
        /// </summary>
        public static int CachedUnits { get; private set; }
        // Maximum number of allowed storage units before a warning appears
        public static int CachedStorageTB { get; private set; }

        // True if this product is known to have been successfully licensed
        public static bool CachedHaveProductLicense { get; set; }

        // True if the license is known to be expired
        public static bool CachedLicensesAreExpired { get; set; }

        // Days until the license expires (negative if expired)
        public static int? CachedExpiringDays { get; private set; }

        // Days until maintenance expires (negative if expired)
        public static int? CachedMaintenanceDays { get; private set; }

        // True when the web app should show AssetZone modules.
        public static bool AssetZoneModuleEnabled { get; private set; }

        // True when the license has the Managed Service Provider SKU.
        public static bool CachedIsSkuMSPP { get; private set; }

        // True when the key allows XDM functionality
        public static bool XdmModuleEnabled { get; private set; }

        // Standard parameter name for mode argument
        public static string MODE_PARAMETER = "mode";

        /// <summary>
        /// Only valid after InitializeUi. Otherwise it throws rather than report a module as not
        /// entitled.
        /// </summary>
        public static bool CachedIsModuleSpecEnabled(string moduleSpec)
        {
            if (cachedModules == null)
                throw new InvalidOperationException("CachedIsModuleSpecEnabled called before InitializeUi");

            return cachedModules.IsModuleSpecEntitled(moduleSpec);
        }

        /// <summary>
        /// The result is cached per session for CacheExpirationInMinutes (1 minute if that setting
        /// is missing or not an integer). On a cache hit the lambda does not run, so the licenses,
        /// session and request passed in have no effect until the entry expires or is cleared.
        /// </summary>
        public static Selrifen.Licensing.LicenseModules GetLicenseModules(License[] licenses = null, HttpSessionState session = null, HttpRequest request = null)
        {
            return CacheManager.GetOrAddAutoKey(() =>
            {
                // Null arguments fall back to the service's product licenses and the current HTTP
                // context, and only on a cache miss.
                if(licenses == null)
                    licenses = ClientExecutorHolder.Holder.Client.GetProductLicenses();

                if (session == null)
                    session = HttpContext.Current.Session;

                if(request == null)
                    request = HttpContext.Current.Request;

                var keys = new ArrayList();
                // A null license array or keys that are null or empty all give an empty key list
                // rather than an error.
                if (licenses != null)
                {
                    foreach (global::Entities.License lic in licenses)
                        if (!string.IsNullOrEmpty(lic.ProductKey))
                            keys.Add(lic.ProductKey);
                }

                // Always reads the current HTTP user for this check, even when a session and
                // request were passed in. Other users always get an empty mode.
                string mode = "";
                if (LicenseUtil.IsBUser(HttpContext.Current.User.Identity.Name))
                    mode = HttpUtil.GetParameter(MODE_PARAMETER, session, request);

                return Selrifen.Licensing.LicenseModules.Get(keys, mode);
            });
        }

        /// <summary>
        /// Writes diagnostics only, from its arguments and the current cached state. It changes
        /// nothing.
        /// </summary>
        private static void LogExpiredLicense(bool isLicensedWithNonProductKey, License[] licenses)
        {
            Log.Info("*****************************************************");
            Log.Info("********** logging expired license ************");
            {   // block dedicated to log product keys
                if(licenses == null)
                    Log.Info("Empty licenses found.");
                else if(licenses.Length == 0)
                    Log.Info("No licenses found.");
                else
                {
                    for(int i = 0; i < licenses.Length; i++)
                        Log.Info(String.Format("Product key for license({0}) is: '{1}'", i.ToString(), licenses[i].ProductKey));
                }
            }
            {   // block dedicated to log license status
                if(isLicensedWithNonProductKey)
                    Log.Info("Licensed With Non Product Key");
                else
                    Log.Info("Licensed With Product Key");
            }
            {   // module specific diagnostics
                // Reads the static fields, so the output reflects whatever InitializeUi has
                // assigned up to the point of the call.
                if(cachedModules == null)
                    Log.Info("CachedModules is null");
                else
                {
                    Log.Info(String.Format("CachedHaveProductLicense is '{0}'", (CachedHaveProductLicense ? "true" : "false")));
                    Log.Info(String.Format("HaveProductLicense() is '{0}'", (cachedModules.HaveProductLicense() ? "true" : "false")));
                    int? expiringDays = cachedModules.ExpiringDays();
                    Log.Info(String.Format("ExpiringDays is {0}", (expiringDays.HasValue ? expiringDays.Value.ToString() : "null")));
                }
            }
            Log.Info("*****************************************************");
        }

        /// <summary>
        /// cachedModules must be assigned first because every later line reads it. The ordering of
        /// the Cached* assignments also matters: CachedUnits, CachedStorageTB and the day counts
        /// all depend on CachedHaveProductLicense.
        /// </summary>
        public static void InitializeUi(License[] licenses, HttpSessionState session, HttpRequest request)
        {
            cachedModules = GetLicenseModules(licenses, session, request);

            bool isLicensedWithNonProductKey = ClientExecutorHolder.Holder.Client.IsLicensedWithNonProductKey();

            // Non-product-key licensing counts as having a product license and is never treated as
            // expired.
            CachedHaveProductLicense = isLicensedWithNonProductKey || cachedModules.HaveProductLicense();
            
            CachedLicensesAreExpired = !isLicensedWithNonProductKey && cachedModules.IsExpired();

            bool haveProductEntitlement = cachedModules.HaveProductEntitlement();

            // Basics is only possible with a product key that has a product entitlement. For the
            // module flags, non-product-key licensing turns each one on; otherwise each flag needs
            // the entitlement plus its module code.
            SharedCommon.Constants.LicenseType.CachedIsBasics = !isLicensedWithNonProductKey && haveProductEntitlement && cachedModules.IsBasicsEntitled();
            SharedCommon.Constants.LicenseType.CachedHasDPMMod = isLicensedWithNonProductKey || (haveProductEntitlement && cachedModules.HasEntitledModule("MODDPM"));
            AssetZoneModuleEnabled = isLicensedWithNonProductKey || (haveProductEntitlement && cachedModules.HasEntitledModule("MODAZN"));
            XdmModuleEnabled = isLicensedWithNonProductKey || (haveProductEntitlement && cachedModules.HasEntitledModule("MODXDM"));
            // Unlike the other module flags, this one ignores both non-product-key licensing and
            // the product entitlement check.
            CachedIsSkuMSPP = cachedModules.HasEntitledModule("MSPP");

            // Only administrators persist these values. The flags are written as the strings
            // "TRUE" or "FALSE", and the company name as it comes from the license.
            if (ClientExecutorHolder.Holder.Client.GetMostPrivilegedRoleForCurrentUser() == ERole.Administrator)
            {
                ClientExecutorHolder.Holder.Client.UpdateConfigParam("XdmUpdateEnabled", XdmModuleEnabled ? "TRUE" : "FALSE", false);
                ClientExecutorHolder.Holder.Client.UpdateConfigParam("BasicsLicense", SharedCommon.Constants.LicenseType.CachedIsBasics ? "TRUE" : "FALSE", false);
                ClientExecutorHolder.Holder.Client.UpdateConfigParam("LicensedCompanyName", cachedModules.CompanyName, false);
            }

            // For example, a product license with Units 50 gives 50, non-product-key licensing
            // gives Int32.MaxValue, and no product license gives 0.
            CachedUnits = isLicensedWithNonProductKey ? Int32.MaxValue : CachedHaveProductLicense ? cachedModules.Units : 0;
            CachedStorageTB = isLicensedWithNonProductKey ? Int32.MaxValue : CachedHaveProductLicense ? cachedModules.StorageUnits : 0;

            // Null means no expiry applies. Because a nullable comparison with null is false, the
            // check below never logs under non-product-key licensing. A value of 0 (no product
            // license) or -3 (expired three days ago) does log.
            CachedExpiringDays = isLicensedWithNonProductKey ? null : (CachedHaveProductLicense ? cachedModules.ExpiringDays() : 0);
            CachedMaintenanceDays = isLicensedWithNonProductKey ? null : (CachedHaveProductLicense ? cachedModules.MaintenanceDays() : 0);

            if (CachedExpiringDays <= 0)
                LogExpiredLicense(isLicensedWithNonProductKey, licenses);

            // Schedules are paused only when InitializeUi finds the licenses expired; nothing here
            // resumes them.
            if (CachedLicensesAreExpired)
                PauseAllSchedules();
        }

        /// <summary>
        /// Writes "FALSE" to PauseAllSchedules before the toggle call and "TRUE" only when the
        /// result reports the schedules paused. It returns that paused state.
        /// </summary>
        public static bool PauseAllSchedules()
        {
            ClientExecutorHolder.Holder.Client.UpdateConfigParam("PauseAllSchedules", false.ToString().ToUpper(), false);
            PauseResumeScheduleResult pauseResult = ClientExecutorHolder.Holder.Client.PauseResumeAllSchedules();
            if (pauseResult.SchedulePaused)
                ClientExecutorHolder.Holder.Client.UpdateConfigParam("PauseAllSchedules", true.ToString().ToUpper(), false);

            return pauseResult.SchedulePaused;
        }

        /// <summary>
        /// Mirrors PauseAllSchedules: it writes "TRUE" first and "FALSE" only if the schedules end
        /// up not paused. The return value is still SchedulePaused, so false means the resume took
        /// effect.
        /// </summary>
        public static bool ResumeAllSchedules()
        {
            ClientExecutorHolder.Holder.Client.UpdateConfigParam("PauseAllSchedules", true.ToString().ToUpper(), false);
            PauseResumeScheduleResult pauseResult = ClientExecutorHolder.Holder.Client.PauseResumeAllSchedules();
            if (!pauseResult.SchedulePaused)
                ClientExecutorHolder.Holder.Client.UpdateConfigParam("PauseAllSchedules", false.ToString().ToUpper(), false);

            return pauseResult.SchedulePaused;
        }

        // Enables and disables UI based on license checking.
        // Note that this does NOT REMOVE controls that are not appropriate and should not be used.
        // Decisions regarding limiting the ability to do a given operation based on license should be done based on the license.
        // For example: the upgrade device type function is not allowed without the XDM modules; this should not be implemented by removing this function, but by disabling it based on the license.
        public static void EnableDisableUi(UMPConfig config)
        {
            // Enable/disable
            DoEnableDisable(config, LicenseFeatureRules.GetEnabledList(SharedCommon.Constants.LicenseType.CachedIsBasics, cachedModules));
            // Dashboard filtering runs on every call, independent of the enabled feature set.
            DoFilterDashboard(config);
        }

        /// <summary>
        /// Uses a list of components and a list of disabled/enabled components to set the Enabled property on the sub components
        /// </summary>
        /// <param name="config"></param>
        /// <param name="features"></param>
        private static void DoEnableDisable(UMPConfig config, System.Collections.Generic.HashSet<string> features)
        {
            // Every space and action gets Enabled reset, so anything missing from the feature set
            // is switched off, including items enabled earlier.
            foreach (Space subspace in config.Spaces)
            {
                subspace.Enabled = IsEnabled(subspace.Name, features);

                foreach (Action act in subspace.Actions)
                {
                    act.Enabled = IsEnabled(act.Name, features);
                }
            }

            foreach (View view in config.Views)
            {
                // The step list is rebuilt even when nothing is dropped, so the step names are
                // always renumbered step1, step2 and so on in order. For example, with Basics on
                // and four steps where the second assigns SLA profiles, the remaining three become
                // step1 to step3.
                if (view.Name == "ClientPropertiesWizard")
	            {
                    if (view.Views != null && view.Views.ViewRef != null)
                    {
                        int i = 1;

                        System.Collections.Generic.List<ViewRef> viewsRef = new System.Collections.Generic.List<ViewRef>();

                        foreach (ViewRef v in view.Views.ViewRef)
                        {
                            // No SLA profiles in limited version
                            if (SharedCommon.Constants.LicenseType.CachedIsBasics
                                && (v.ViewName == "AssignSLAProfileToClientsStep"
                                || v.ViewName == "AssignPriceListToClientsStep")
                                )
                                continue;

                            viewsRef.Add(new ViewRef() { Name="step"+ (i++).ToString(), Optional=v.Optional, Title=v.Title, ViewName=v.ViewName } );
                        }

                        view.Views.ViewRef = viewsRef.ToArray();
                    }
                }     
            }          
        }

        /// <summary>
        /// Case insensitive comparison the component version, as in list.Contains()
        /// </summary>
        /// <param name="name"></param>
        /// <param name="comp"></param>
        /// <returns></returns>
        private static bool IsEnabled(string name, System.Collections.Generic.HashSet<string> comp)
        {
            return comp.Contains(name);
        }

        /// <summary>
        /// Fetches the product logo for the current entitlement.
        /// </summary>
        /// <returns></returns>
        public static string GetProductLogo()
        {
            return "images/noproduct.png";
        }

        internal static string GetProductName()
        {
            return "Selrifen";
        }

        /// <summary>
        /// Filters report dashboard based on entitlement.
        /// </summary>
        /// <param name="config"></param>
        public static void DoFilterDashboard(UMPConfig config)
        {
            // A null config or view list leaves everything unchanged.
            if (config == null || config.Views == null)
                return;

            var disallowed = SharedCommon.Constants.ReportSecurity.GetDisallowedReports();
            var prism = SharedCommon.Constants.ReportGUIDs.DefaultPrismHealthcheckDashboard;

            foreach (View view in config.Views)
            {
                if (view != null && view.Name == "HealthCheckDashboardView")
                {
                    if (view.Views?.View != null)
                    {
                        for (var index = 0; index < view.Views.View.Length; index++)
                        {
                            // Expects the first parameter to hold a report GUID and the second its
                            // companion value; new Guid throws FormatException if the first value
                            // is not a GUID. A disallowed report is replaced by the default pair
                            // at the same position, so the index-th child view takes the index-th
                            // default entry.
                            Param[] parms = view.Views.View[index].Params;

                            // Do not show disallowed reports
                            if (disallowed.Contains(new Guid(parms[0].Value)))
                            {
                                // substitute acceptable report
                                parms[0].Value = prism[index][0].ToString();
                                parms[1].Value = prism[index][1].ToString();
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Clear removes every entry in the web cache, not just this session's. That forces
        /// GetLicenseModules and GetCachedUserConfig to rebuild on their next call.
        /// </summary>
        public static void LoadAndCacheUserUIConfiguration(bool cleanCache = false)
        {
            if (cleanCache)
            {
                CacheManager.Clear();
            }
            // Get page tree string; this is already cached on the web farm.
            string uMPConfigString = ClientExecutorHolder.Holder.Client.GetUIXMLMetadata();
            var licenses = ClientExecutorHolder.Holder.Client.GetProductLicenses();
            UserConfig.Current.Configuration = GetCachedUserConfig(uMPConfigString, licenses);
        }

        /// <summary>
        /// Cached per session under "ModuleLicenseUtil.GetCachedUserConfig". On a hit, strUMPConfig
        /// and licenses are ignored, so a changed UI definition shows only after expiry or a cache
        /// clear.
        /// </summary>
        public static UMPConfig GetCachedUserConfig(string strUMPConfig, License[] licenses)
        {
            return CacheManager.GetOrAddAutoKey(() =>
                UMPConfigurationManager.DeserializeUMPConfig(strUMPConfig, licenses, HttpContext.Current.Session, HttpContext.Current.Request));
        }
    }

    // this class is an easier way for handling the server schedule groups
    public class EditedServerWithScheduleGroupe
    {
        public int? Id { get; set; }
        public bool Assigned { get; set; }
        public string FqName { get; set; }
        public string CommandType { get; set; }
        public string ScheduleGroupName { get; set; }
        public string CommandTypeDescription { get; set; }
        /// <summary>
        /// Copies the server's values one to one, except that CommandTypeDescription takes
        /// CommandDescription. Assigned always starts false.
        /// </summary>
        public EditedServerWithScheduleGroupe(ServerWithScheduleGroupProperties server)
        {
            Assigned = false;
            CommandType = server.CommandType;
            FqName = server.FqName;
            ScheduleGroupName = server.ScheduleGroupName;
            Id = server.Id;
            CommandTypeDescription = server.CommandDescription;
        }
    }
}
