/*
 * Windows Installer custom actions that connect the application server install to its database.
 * Each database action reads install settings from the registry and decrypts the stored passwords
 * to build connection settings. It then opens a DbHelper and runs T-SQL to register users as
 * administrators, to record this host in zapplicationservers as master or enabled, or to mark it
 * disabled on uninstall. The initializing action instead copies decrypted passwords into session
 * properties and may pin the HTTP port. Every failure is reported through
 * CustomActionHelper.ShowError. The uninstall action returns Success on setup failures, which lets
 * removal continue.
 */
namespace DbCustomAction {
    using Microsoft.Deployment.WindowsInstaller;
    using System;
    using System.Data.Common;
    using System.DirectoryServices.AccountManagement;
    using Common;
    using DbUtils;

    public class AppServerCustomActions {
        [CustomAction]
        public static ActionResult InitializeAppServerCustomAction(Session session) {
            // Decrypts the encrypted session properties into their plain counterparts, so any
            // later action that reads ServiceUserPassword or SqlPassword sees the decrypted text.
            session[AppServerInstallerSessionName.ServiceUserPassword] = CustomActionHelper.Decrypt(session[AppServerInstallerSessionName.ServiceUserEncryptedPassword]);
            session[AppServerInstallerSessionName.SqlPassword] = CustomActionHelper.Decrypt(session[AppServerInstallerSessionName.SqlEncryptedPassword]);

            string error;
            var setting = GetAppServerInstallSettings(out error);
            // Missing registry settings only show an error here. The action still returns Success,
            // and the port step below is skipped.
            if(setting == null) {
                CustomActionHelper.ShowError(string.Format("Unable to perform a clean uninstall due to: {0}", error), "Error");
            }

            // The comparison ignores case, so "PORT80" also matches. In that case the virtual
            // directory is copied into the session and the port is fixed to "80".
            if(setting != null && string.Compare(setting.HttpRadio, "port80", true) == 0) {
				session[AppServerInstallerSessionName.HttpVirtualDirectory] = setting.HttpVirtualDirectory;
				session[AppServerInstallerSessionName.HttpPort] = "80";
        }
			return ActionResult.Success;
        }

		/// <summary>
		/// Wraps the registry read. On success errorMessage is empty; when nothing is found it
		/// returns null with a message for the caller to show.
		/// </summary>
		private static AppServerInstallSettings GetAppServerInstallSettings(out string errorMessage) {
            errorMessage = string.Empty;

            AppServerInstallSettings setting = InstallationSettings.GetAppServerInstallSettingsFromRegistry();
            if (setting == null) {
				errorMessage = "Unable to find Selrifen LLC Application Server install settings";
		        return null;
			}
            return setting;
		}

        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' literal in the SQL built below,
        /// e.g. it's becomes it''s. Null stays null, and string.Format renders null as an empty
        /// string.
        /// </summary>
        private static string EscapeSql(string value) {
            return value == null ? null : value.Replace("'", "''");
        }

        private static DatabaseConnectionSettings GetDbConnectionFromInstallSettingsRegistry(AppServerInstallSettings appServerInstallSettings, out string errorMessage) {
            errorMessage = string.Empty;
			if (appServerInstallSettings == null) {
				errorMessage = "Invalid Application Server install settings";
				return null;
			}
            // Null stored passwords become empty strings. Otherwise the registry value is
            // decrypted, so encPwd and encSqlPwd hold plain text.
            string encPwd = appServerInstallSettings.DomainUserPassword != null ? CustomActionHelper.Decrypt(appServerInstallSettings.DomainUserPassword) : string.Empty;
            string encSqlPwd = appServerInstallSettings.SqlPassword != null ? CustomActionHelper.Decrypt(appServerInstallSettings.SqlPassword) : string.Empty;
            // Arguments are positional, so their order must match GetInstance's parameter order.
            return DatabaseConnectionSettings.GetInstance(appServerInstallSettings.SqlServerAuth,
                                                                    appServerInstallSettings.DbAuth,
                                                                    appServerInstallSettings.DbAccountType,
                                                                    appServerInstallSettings.SqlServer,
                                                                    appServerInstallSettings.SqlInstance,
                                                                    appServerInstallSettings.SqlDatabase,
                                                                    appServerInstallSettings.DomainName,
                                                                    appServerInstallSettings.DomainUserName,
                                                                    encPwd,
                                                                    appServerInstallSettings.SqlUser,
                                                                    encSqlPwd);
        }

        [CustomAction]
		public static ActionResult SetInstallUserAsAdmin(Session session) {
            try {
                string errorMessage;
				var appServerInstallSettings = GetAppServerInstallSettings(out errorMessage);
                if (appServerInstallSettings == null) {
                    CustomActionHelper.ShowError(errorMessage, "Error");
                    return ActionResult.Failure;
                }
                var dbConnectionSetting = GetDbConnectionFromInstallSettingsRegistry(appServerInstallSettings, out errorMessage);
                if (dbConnectionSetting == null) {
					CustomActionHelper.ShowError(string.Format("Unable to get DB connection from dcs registry"), "Error");
					return ActionResult.Failure;
				}
				DbHelper dbHelper = DbHelper.GetInstance(dbConnectionSetting, false,  out errorMessage);
				if (dbHelper == null) {
					CustomActionHelper.ShowError(string.Format("Unable to get DB connection:'{0}'", errorMessage), "Error");
					return ActionResult.Failure;
				}
                // The installing user as DOMAIN\name. Its SID comes from UserPrincipal.Current in
                // the next statement.
                string user = string.Format(@"{0}\{1}", Environment.UserDomainName, Environment.UserName);
                // Starts a T-SQL batch with one EXEC per user. Each SID and name is escaped before
                // it goes into the literal.
                string pAsUserSQL = string.Format("EXEC UmpAddWebUser @sid = '{0}', @username = '{1}', @groupname = 'Administrator';", EscapeSql(UserPrincipal.Current.Sid.Value), EscapeSql(user));

                string svcUser = appServerInstallSettings.GetDomainUser();
                // The comparison is ordinal and case-sensitive. When the installer is not the
                // service account, the service account is also looked up in the domain and added
                // to the same batch.
                if(user != svcUser) {
                    try {
                        var principalContext = new PrincipalContext(ContextType.Domain, appServerInstallSettings.DomainName);
                        var up = UserPrincipal.FindByIdentity(principalContext, appServerInstallSettings.DomainUserName);

                        if(up != null) {
                            pAsUserSQL += "EXEC UmpAddWebUser @sid = '" + EscapeSql(up.Sid.Value) + "', @username = '" + EscapeSql(svcUser) + "', @groupname = 'Administrator';";
                        }
                    } catch (Exception ex) {
                        session.Log(string.Format("WARN: Error adding service account as Selrifen User. Instalation will continue. Current user is {0}. Service account is: {1}. Exception: {2}",
                            user, svcUser, ex.ToString()));
                    }
                }

                // Both EXEC statements run in one call. Any exception goes to the outer catch,
                // which shows the message and returns Failure.
                dbHelper.ExecuteNonQuery(pAsUserSQL);
				return ActionResult.Success;
			} catch (Exception ex) {
				CustomActionHelper.ShowError(string.Format("Unable add default administrator with error:'{0}'.", ex.Message), "Error");
			}
			return ActionResult.Failure;
		}

		[CustomAction]
		public static ActionResult InstallOrUpgradeApplicationServer(Session session) {
			string errorMessage;
			var appServerInstallSettings = GetAppServerInstallSettings(out errorMessage);
			if(appServerInstallSettings == null) {
				CustomActionHelper.ShowError(errorMessage, "Error");
				return ActionResult.Failure;
			}
			DatabaseConnectionSettings dbConnectionSetting = GetDbConnectionFromInstallSettingsRegistry(appServerInstallSettings, out errorMessage);
			if (dbConnectionSetting == null) {
				CustomActionHelper.ShowError(string.Format("Unable to get DB connection from dcs registry"), "Error");
				return ActionResult.Failure;
			}
			DbHelper dbHelper = DbHelper.GetInstance(dbConnectionSetting, false, out errorMessage);
			if(dbHelper == null) {
				CustomActionHelper.ShowError(string.Format("Unable to get DB connection:'{0}'", errorMessage), "Error");
				return ActionResult.Failure;
			}

			// Escaped once here and reused in every statement below.
			string hostName = EscapeSql(Common.Utils.GetFullyQualifiedLocalhostName());
            // Probes for a different host already marked master.
            string sql = string.Format("SELECT TOP 1 1 FROM zapplicationservers WHERE dusstatus = 'master' AND hostname <> '{0}'", hostName);
			string dusStatus = "master";
			try {
                using (DbDataReader dr = dbHelper.ExecuteCommand(sql)) {
                    // Any row means another master exists, so this host becomes "enabled". With an
                    // empty table, or only this host listed, it stays "master".
                    if (dr.HasRows) {
                        dusStatus = "enabled";
                    }
				}
				// A fresh GUID is created on every run and written to the registry before the SQL
				// runs. The registry therefore holds the new value even if the upsert fails.
				var guid = Guid.NewGuid().ToString();
                RegistryHelper.SetLocalMachineRegistryValue(DalneNoRegistryKey.AppServerInstallGuidRegKey, guid);
				var updateSql = string.Format("UPDATE zapplicationservers SET dusstatus = '{0}', installation_guid = '{1}' WHERE hostname = '{2}'", dusStatus, guid, hostName);
				var insertSql = string.Format("INSERT INTO zapplicationservers (hostname, dusstatus, installation_guid) VALUES ('{0}', '{1}', '{2}')", hostName, dusStatus, guid);
				 // An upsert in one batch: the row for this hostname is updated if it exists,
				 // otherwise inserted, with the same status and GUID either way.
				 sql = string.Format("IF EXISTS (SELECT TOP 1 1 FROM zapplicationservers WHERE hostname = '{0}') BEGIN {1} END ELSE BEGIN {2} END", hostName, updateSql, insertSql);
                 dbHelper.ExecuteNonQuery(sql);
                 return ActionResult.Success;
            } catch(Exception ex) {
                 // sql holds whichever statement was last assigned, either the probe or the
                 // upsert, depending on where the exception occurred.
                 CustomActionHelper.ShowError(string.Format("ERROR: run SQL:{0} with error:'{1}'.", sql, ex.Message), "Error");
			}
            return ActionResult.Failure;
        }

		[CustomAction]
        public static ActionResult UnInstallApplicationServer(Session session) {
            string errorMessage;
            var appServerInstallSettings = GetAppServerInstallSettings(out errorMessage);
			if (appServerInstallSettings == null) {
				// Setup problems on uninstall are reported but return Success. Only a failing
				// UPDATE below returns Failure.
				errorMessage = errorMessage + " Database ApplicationServer will not be marked as 'disabled' (UnInstallAppServer)";
				CustomActionHelper.ShowError(errorMessage, "Error");
				return ActionResult.Success;
			}
			DatabaseConnectionSettings dbConnectionSetting = GetDbConnectionFromInstallSettingsRegistry(appServerInstallSettings, out errorMessage);
			if (dbConnectionSetting == null) {
				CustomActionHelper.ShowError(string.Format("Unable to get DB connection from dcs registry for UninstallAppServer, Database ApplicationServer will not be marked as 'disabled'"), "Error");
				return ActionResult.Success;
			}
			DbHelper dbHelper = DbHelper.GetInstance(dbConnectionSetting, false, out errorMessage);
			if(dbHelper == null) {
				CustomActionHelper.ShowError(string.Format("Database ApplicationServer will not be marked as 'disabled'.{0}{0}Unable to connect to database due to:'{1}'",
					Environment.NewLine, errorMessage), "Warning");
                return ActionResult.Success;
			}

			// Only this host's row is changed. If no row matches, the UPDATE affects nothing and
			// still counts as success.
			string sql = string.Format("UPDATE zapplicationservers SET dusstatus = 'disabled' WHERE hostname = '{0}'", EscapeSql(Common.Utils.GetFullyQualifiedLocalhostName()));
			try {
                dbHelper.ExecuteNonQuery(sql);
                return ActionResult.Success;
            } catch (Exception ex) {
				CustomActionHelper.ShowError(string.Format("Unable to run sql:{1}{0} Message:{2}", Environment.NewLine, sql, ex.Message), "Error");
			}
            return ActionResult.Failure;
        }
    }
}
