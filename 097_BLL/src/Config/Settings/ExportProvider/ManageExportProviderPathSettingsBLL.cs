/*
 * Maps ExportProviderPathSettings to and from "Global..." config parameters through
 * ConfigParamBLL, using the same key names on both sides. Read fills defaults for missing values.
 * Save first changes the settings object it is given and then writes every key.
 * IsExportProviderConfigured tells whether the saved state allows exporting. TestExportAsync hands
 * the settings to an exporter built by ExporterFactory.
 */
using System.Threading.Tasks;
using System;
using Entities;
using BLL.ReportExp;

namespace BLL.Config.Settings.ExportProvider
{
    public class ManageExportProviderPathSettingsBLL
    {
        public static ExportProviderPathSettings Read()
        {
            // Prune Days
            var pruneDays = ConfigParamBLL.GetConfigParam("GlobalExportPruneDays");
            // A missing or empty value falls back to 32; a stored value that is not numeric makes
            // the int.Parse below throw.
            if (string.IsNullOrEmpty(pruneDays))
                pruneDays = ExportProviderPathSettings.DefaultPruneDays.ToString();
            // Prune Enabled
            
            bool.TryParse(ConfigParamBLL.GetConfigParam("GlobalExportPruneEnabled"), out var pruneEnabled);
            
            // pruneEnabled is false when the parameter is missing or is not "true"/"false",
            // because a failed TryParse sets the out value to false. ExportProviderEnabled treats
            // null as "FALSE" and accepts only "true" in any case. The client secret is read with
            // the same true flag that Save uses when writing it.
            ExportProviderPathSettings settings = new ExportProviderPathSettings
            {
                IsExportPruneEnabled = pruneEnabled,
                ExportPruneDays = int.Parse(pruneDays),
                
                ExportProvider = ConfigParamBLL.GetConfigParam("GlobalExportProvider"),
                ExportProviderEnabled = (ConfigParamBLL.GetConfigParam("GlobalExportProviderEnabled") ?? "FALSE").ToLower() == "true",

                ExportSharePointTenantId = ConfigParamBLL.GetConfigParam("GlobalExportSharePointTenantId"),
                ExportSharePointClientId = ConfigParamBLL.GetConfigParam("GlobalExportSharePointClientId"),
                ExportSharePointClientSecret = ConfigParamBLL.GetConfigParam("GlobalExportSharePointClientSecret", true),
                ExportSharePointSiteId = ConfigParamBLL.GetConfigParam("GlobalExportSharePointSiteId"),
                ExportSharePointDriverId = ConfigParamBLL.GetConfigParam("GlobalExportSharePointDriverId"),
                ExportSharePointFolderPath = ConfigParamBLL.GetConfigParam("GlobalExportSharePointFolderPath"),
                ExportSharePointFolderLink = ConfigParamBLL.GetConfigParam("GlobalExportSharePointFolderLink"),

            };

            return settings;
        }

        /// <summary>
        /// Changes the caller's object before persisting it, so after the call the object holds
        /// exactly what was written.
        /// </summary>
        public static void Save(ExportProviderPathSettings settings, string user_sid)
        {
            // The provider type is forced: disabled clears everything but the prune settings,
            // enabled always becomes SharePoint whatever was submitted.
            if (!settings.ExportProviderEnabled)
            {
                // The prune values are copied first because Clear resets them to disabled and 32
                // days; only the provider fields are meant to be wiped.
                var pruneDays = settings.ExportPruneDays;
                var pruneEnabled = settings.IsExportPruneEnabled;
                settings.Clear();
                settings.ExportPruneDays = pruneDays;
                settings.IsExportPruneEnabled = pruneEnabled;
            }
            else settings.ExportProvider = EnumExportProvider.SHAREPOINT.ToString();

            // Every key is written on each save, so disabling the provider also overwrites the
            // stored SharePoint values with empty strings.
            ConfigParamBLL.UpdateConfigParam("GlobalExportPruneDays", settings.ExportPruneDays.ToString(), false, user_sid);
            ConfigParamBLL.UpdateConfigParam("GlobalExportPruneEnabled", settings.IsExportPruneEnabled.ToString(), false, user_sid);

            ConfigParamBLL.UpdateConfigParam("GlobalExportProvider", settings.ExportProvider, false, user_sid);
            ConfigParamBLL.UpdateConfigParam("GlobalExportProviderEnabled", settings.ExportProviderEnabled.ToString(), false, user_sid);

            ConfigParamBLL.UpdateConfigParam("GlobalExportSharePointTenantId", settings.ExportSharePointTenantId, false, user_sid);
            ConfigParamBLL.UpdateConfigParam("GlobalExportSharePointClientId", settings.ExportSharePointClientId, false, user_sid);
            // The client secret is stored encrypted, like the share password; Read decrypts it for
            // the exporter.
            ConfigParamBLL.UpdateConfigParam("GlobalExportSharePointClientSecret", settings.ExportSharePointClientSecret, true, user_sid);
            ConfigParamBLL.UpdateConfigParam("GlobalExportSharePointSiteId", settings.ExportSharePointSiteId, false, user_sid);
            ConfigParamBLL.UpdateConfigParam("GlobalExportSharePointDriverId", settings.ExportSharePointDriverId, false, user_sid);
            ConfigParamBLL.UpdateConfigParam("GlobalExportSharePointFolderPath", settings.ExportSharePointFolderPath, false, user_sid);
            ConfigParamBLL.UpdateConfigParam("GlobalExportSharePointFolderLink", settings.ExportSharePointFolderLink, false, user_sid);
        }

        /// <summary>
        /// True only when a provider name is present, the enabled flag is set and the name is not
        /// NONE; for settings that went through Save, enabled already implies SHAREPOINT.
        /// </summary>
        public static bool IsExportProviderConfigured(ExportProviderPathSettings settings)
        {
            return string.IsNullOrEmpty(settings.ExportProvider) == false && settings.ExportProviderEnabled == true && settings.ExportProvider != EnumExportProvider.NONE.ToString();
        }

        public static async Task<ResponseDefault> TestExportAsync(ExportProviderPathSettings settings)
        {
            var factory = new ExporterFactory();
            // Create returns null when it has no exporter for these settings; that case becomes a
            // failure response instead of an exception.
            var exporter = factory.Create(settings);
            if (exporter == null)
                return new ResponseDefault { Success = false, Message = "Export failed for the settings" };

            // Any exception thrown by the exporter's own test is not caught here and reaches the
            // caller.
            return await exporter.TestExportAsync(settings);
        }


    }
}
