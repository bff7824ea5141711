/*
 * Holds the upgrade custom actions: stopping and starting the local DCS services, plus a start and
 * end pair for the application server. AppServerUpgradeStart reads the earlier settings from the
 * registry, may re-enable a telemetry schedule, copies the account, password and web settings into
 * the session, runs the install or upgrade and stops the web site. AppServerUpgradeEnd marks the
 * registry and starts the site again. Every action returns Success and reports problems only
 * through error boxes.
 */
using System;
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Win32;
using System.ServiceProcess;

namespace DbCustomAction
{
	public class UpgradeCustomAction
	{
		[CustomAction]
		public static ActionResult StopAllDcsServices(Session session)
		{
			string sErrMsg;
			if(!WindowsServicesHelper.StopAllLocalSelrifenDcsServices(out sErrMsg))
			{
				CustomActionHelper.ShowError(
								string.Format("Error:{0}",
								sErrMsg),
								"Error");
			}

			return ActionResult.Success;
		}	
		
		[CustomAction]
		public static ActionResult RunUpgradeSqlScript(Session session)
		{
 			return ActionResult.Success;
		}

		[CustomAction]
		public static ActionResult StartAllDcsServices(Session session)
		{
			string sErrMsg;
			if (!WindowsServicesHelper.StartAllLocalSelrifenDcsServices(out sErrMsg))
			{
				CustomActionHelper.ShowError(
								string.Format("Error:{0}",
								sErrMsg),
								"Error");
			}

			return ActionResult.Success;
		}

		[CustomAction]
		public static ActionResult AppServerUpgradeStart(Session session)
		{
			var oInstallSettings = InstallationSettings.GetAppServerInstallSettingsFromRegistry();
			if (oInstallSettings != null)
			{
				var telemetryMetricsScheduleFound = InstallationSettings.FindTelemetryMetrics();
				// The update runs unless a schedule is found and the stored opt-in is exactly "0".
				// For example, an opt-in of "1" runs it, and so does "0" when no schedule exists.
				if (!telemetryMetricsScheduleFound ||
                    string.IsNullOrWhiteSpace(oInstallSettings.ProductMetricsOptIn)
					|| string.Compare(oInstallSettings.ProductMetricsOptIn, "0") != 0)
				{
					//enable telemetry
					var	dbConnSettings = InstallationSettings.GetDatabaseConnectionSettings(oInstallSettings);
					if (dbConnSettings != null)
					{
						string errMsg;
                        // A connection or query failure each show an error box and then fall
                        // through to the session work below.
                        using (var dbHelper = DbUtils.DbHelper.GetInstance(dbConnSettings, false, out errMsg))
                        {
                            if (dbHelper == null)
                            {
                                CustomActionHelper.ShowError(
                                    string.Format("Unable to connect to database:'{0}'",
                                        errMsg),
                                    "Error");
                            }
                            else
                            {
                                try
                                {
                                    dbHelper.ExecuteNonQuery(string.Format(Constants.UpdateProductMetricScheduleSql, "'Y'"));
                                }
                                catch (Exception ex)
                                {
                                    CustomActionHelper.ShowError(
                                        string.Format("Unable to update auto monthly telemetry schedule with message:'{0}'",
                                            ex.Message),
                                        "Error");
                                }
                            }
                        }
					}
				}
			}
		
			// With no session, only the telemetry step runs. Missing settings end the action here
			// after an error box.
			if (session != null)
			{
				if (oInstallSettings == null)
				{
					CustomActionHelper.ShowError(
								string.Format("Unable to detect Application Server installation settings."),
								"Error");
					return ActionResult.Success;
				}

				session[AppServerInstallerSessionName.ServiceAccount] = oInstallSettings.ServiceAccount;

				// Login option "2" keeps the stored account and decrypts its stored password. Any
				// other value switches to LocalSystem with an empty password.
				if (oInstallSettings.ServiceLoginRadio == "2")
				{
					session[AppServerInstallerSessionName.ServiceAccount] = oInstallSettings.ServiceAccount;
					session[AppServerInstallerSessionName.ServiceUserPassword] = (!string.IsNullOrEmpty(oInstallSettings.DomainUserPassword)
																							? CustomActionHelper.Decrypt(oInstallSettings.DomainUserPassword)
																							: string.Empty);
				}
				else
				{
					session[AppServerInstallerSessionName.ServiceAccount] = "LocalSystem";
					session[AppServerInstallerSessionName.ServiceUserPassword] = string.Empty;
				}

				string sErrMsg;
				bool bForPort80 = false;
				bool bForHttps = false;
				// Compared ignoring case. A blank value or anything other than "port80" or "https"
				// sets neither flag and takes the branch that uses the stored UI and API ports.
				if (!string.IsNullOrWhiteSpace(oInstallSettings.HttpRadio))
				{
					if (string.Compare(oInstallSettings.HttpRadio, "port80", true) == 0)
					{
						bForPort80 = true;
					}
					else if (string.Compare(oInstallSettings.HttpRadio, "https", true) == 0)
					{
						bForHttps = true;
					}
				}

				// The account and password are already in the session when this runs; the port and
				// directory properties are written only after it returns.
				AppServerCustomActions.InstallOrUpgradeApplicationServer(session);

				session[AppServerInstallerSessionName.EnabledHttps] = string.Empty;

				if (bForPort80)
				{
					session[AppServerInstallerSessionName.HttpPort] = "80";
					session[AppServerInstallerSessionName.HttpVirtualDirectory] = oInstallSettings.HttpVirtualDirectory;
					IISConfigurationHelper.StopSelrifenWebSiteByPort(out sErrMsg);
				}
				else
				{
					if (bForHttps)
					{
						session[AppServerInstallerSessionName.EnabledHttps] = "true";
					}
					session[AppServerInstallerSessionName.HttpPort] = oInstallSettings.HttpUiPort;
					session[AppServerInstallerSessionName.DataMoverApiPort] = oInstallSettings.DataMoverApiPort;
					session[AppServerInstallerSessionName.HttpVirtualDirectory] = string.Empty;
					IISConfigurationHelper.StopSelrifenWebSite(out sErrMsg);
				}
			}

			return ActionResult.Success;
		}

		[CustomAction]
		public static ActionResult AppServerUpgradeEnd(Session session)
		{
			// Appends UpgradedName to the settings key path and stores UpgradedName as its data,
			// creating the key if it is missing.
			RegistryHelper.SetLocalMachineRegistryValue(
				string.Format("{0}{1}",
					DalneNoRegistryKey.AppServerInstallSettingsRegKey,
					DalneNoRegistryKey.UpgradedName),
				DalneNoRegistryKey.UpgradedName);

			bool bRet = false;
			var oInstallSettings = InstallationSettings.GetAppServerInstallSettingsFromRegistry();
			if (oInstallSettings == null)
			{
				CustomActionHelper.ShowError(
							string.Format("Unable to detect Application Server installation seettings."),
							"Error");
				return ActionResult.Success;
			}
			
			string sErrMsg;
			bool bForPort80 = false;
			// Uses the same port-80 test as AppServerUpgradeStart, so the site started here is the
			// one stopped there.
			if (!string.IsNullOrWhiteSpace(oInstallSettings.HttpRadio))
			{
				if (string.Compare(oInstallSettings.HttpRadio, "port80", true) == 0)
				{
					bForPort80 = true;
				}
			}

			if (bForPort80)
			{
				bRet = IISConfigurationHelper.StartSelrifenWebSiteByPort(out sErrMsg);
			}
			else
			{
				bRet = IISConfigurationHelper.StartSelrifenWebSite(out sErrMsg);
			}
			if (!bRet)
			{
				CustomActionHelper.ShowError(
					string.Format("Please re-start Selrifen Web Site, due to:'{0}'",
					sErrMsg),
					"Error");
			}

			return ActionResult.Success;
		}
	}
}
