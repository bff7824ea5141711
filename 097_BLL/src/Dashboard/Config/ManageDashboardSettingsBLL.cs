/*
 * Reads and writes the one dashboard setting, the host used to reach the web UI, through the
 * config parameter GlobalDashboardSettingsHost. Read builds a new DashboardSettings on each call.
 */
using BLL.Dashboard.ExportDashboard;
using Entities;

namespace BLL.Dashboard.Config
{
    public class DashboardSettings
    {

        public string host { get; set; }

    }


    public class ManageDashboardSettingsBLL
    {
        public static DashboardSettings Read() {

            DashboardSettings rtn = new DashboardSettings();

            rtn.host = ConfigParamBLL.GetConfigParam("GlobalDashboardSettingsHost", false);

            return rtn;
        }

        public static void Save(DashboardSettings settings, string user_sid) {

            ConfigParamBLL.UpdateConfigParam("GlobalDashboardSettingsHost", settings.host, false, user_sid);
        }
    }
}
