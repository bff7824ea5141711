/*
 * Reads and writes UNC export share settings as config parameters, filling defaults for a missing
 * path, user name or prune days. The stored password is never returned: Read always supplies the
 * mask "**********", and Save writes the password only when the caller replaced that mask. Because
 * of this, a settings object can go from Read to Save unchanged without overwriting the stored
 * password.
 */
using System.Security.Principal;
using System.Security.AccessControl;

namespace BLL.Config.Settings.ExportUNCPath
{
    public class ManageExportUNCPathSettingsBLL
    {
        public static ExportUNCPathSettings Read()
        {
            // Path
            var uncPath = ConfigParamBLL.GetConfigParam("GlobalExportUNCPath");
            // With no stored path, the default share named export on the local host is used.
            if (string.IsNullOrEmpty(uncPath))
            {
                // set a default
                uncPath = "\\\\localhost\\export";
            }
            // UserName
            var userName = ConfigParamBLL.GetConfigParam("GlobalExportUsername");
            if (string.IsNullOrEmpty(userName))
            {
                // set a default
                var localSystemSID = new SecurityIdentifier("S-1-5-18"); // this value is universal across all languages
                // The well-known SID is translated to the local account name, so the default user
                // name follows the system's language.
                var ntAccount = (NTAccount)localSystemSID.Translate(typeof(NTAccount));
                userName = ntAccount.Value;
            }
         
            // Prune Days
            var pruneDays = ConfigParamBLL.GetConfigParam("GlobalExportPruneDays");
            // The default here is 2 days, while the export provider settings fall back to 32 for
            // the same GlobalExportPruneDays key.
            if (string.IsNullOrEmpty(pruneDays)) pruneDays = "2";
            // Prune Enabled
            bool.TryParse(ConfigParamBLL.GetConfigParam("GlobalExportPruneEnabled"), out var pruneEnabled);

            // Password is always the mask, whatever is stored.
            return new ExportUNCPathSettings
            {
                ExportPath = uncPath,
                UserName = userName,
                Password = "**********",
                IsExportPruneEnabled = pruneEnabled,
                ExportPruneDays = int.Parse(pruneDays),
            };
        }

        public static void Save(ExportUNCPathSettings settings, string user_sid)
        {
            ConfigParamBLL.UpdateConfigParam("GlobalExportUNCPath", settings.ExportPath, false, user_sid);
            ConfigParamBLL.UpdateConfigParam("GlobalExportUsername", settings.UserName, false, user_sid);
            // The mask means unchanged; any other value, including an empty one, is stored
            // encrypted through the true flag.
            if (settings.Password != "**********")
            {
                ConfigParamBLL.UpdateConfigParam("GlobalExportPassword", settings.Password, true, user_sid);
            }
            ConfigParamBLL.UpdateConfigParam("GlobalExportPruneDays", settings.ExportPruneDays.ToString(), false, user_sid);
            ConfigParamBLL.UpdateConfigParam("GlobalExportPruneEnabled", settings.IsExportPruneEnabled.ToString(), false, user_sid);
        }

        /// <summary>
        /// Whether Export UNCPath is configured or not
        /// </summary>
        /// <returns></returns>
        public static bool IsExportUNCNetworkConfigured(ExportUNCPathSettings settings)
        {
            // An object returned by Read always has a non-empty path and the mask as its password,
            // so for it the result depends on the user name.
            return  !string.IsNullOrEmpty(settings.UserName) && !string.IsNullOrEmpty(settings.Password) && !string.IsNullOrEmpty(settings.ExportPath);
        }
    }
}
