/*
 * Implements Windows Installer custom actions that decrypt passwords, create or upgrade a SQL
 * Server database, record this machine in the zinstallations table, and stop, start or restart
 * local services during install, upgrade and uninstall. Connection settings come from one of three
 * sources: installer session properties, DCS registry values, or install settings saved in the
 * registry, with passwords decrypted through CustomActionHelper as they are read. RunDbSql chooses
 * between a schema run without a shared transaction and a transactional upgrade. Both paths feed
 * the same SqlFilesAndOut list through one script runner, which splits each file into GO-separated
 * batches. The stamping and uninstall actions build IF EXISTS statements keyed by the installation
 * GUID in RDC mode and by the host name otherwise.
 */
#region System References
using System;
using System.Collections.Generic;
#endregion

#region Framework References
using Microsoft.Deployment.WindowsInstaller;
using System.Linq;
using System.Security.Cryptography;
using System.IO;
using System.DirectoryServices.AccountManagement;
using System.Web.Security;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using System.Security.Principal;
#endregion

namespace DbCustomAction
{
  /// <summary>
  /// Stateless holder of custom action entry points; the only static state is the read-only
  /// SqlFilesAndOut list, so the actions depend on each other only through session properties and
  /// registry values.
  /// </summary>
  public class DcsCustomActions
  {
    /// <summary>
    /// Copies the four encrypted session properties into their plain-text counterparts so later
    /// actions can read them directly; the RDC secret goes through its own decryption routine
    /// instead of Decrypt. The decrypted values are not checked, and the action returns Success
    /// whenever it runs to the end.
    /// </summary>
    [CustomAction]
    public static ActionResult InitializeDcsCustomAction(Session session)
    {
      LogHelper.WriteToDbCustomActionLog($"Starting {nameof(InitializeDcsCustomAction)}");

      // get service user password and other password from encrpyted parameter
      session[DataCollectionInstallerSessionName.ServiceUserPassword] = CustomActionHelper.Decrypt(session[DataCollectionInstallerSessionName.ServiceUserEncryptedPassword]);
      session[DataCollectionInstallerSessionName.SqlPassword] = CustomActionHelper.Decrypt(session[DataCollectionInstallerSessionName.SqlEncryptedPassword]);
      session[DataCollectionInstallerSessionName.InstallerServicePassword] = CustomActionHelper.Decrypt(session[DataCollectionInstallerSessionName.InstallerServiceEncryptedPassword]);
      session[DataCollectionInstallerSessionName.RdcSecret] = CustomActionHelper.DecryptRdcSecret(session[DataCollectionInstallerSessionName.RdcEncryptedSecret]);

      LogHelper.WriteToDbCustomActionLog($"{nameof(InitializeDcsCustomAction)} finished.");

      return ActionResult.Success;
    }

    /// <summary>
    /// Keeps the plain and encrypted installer-service password properties in step. A non-empty
    /// plain value wins and is encrypted over any existing encrypted value; otherwise a non-empty
    /// encrypted value is decrypted into the plain property. With both empty nothing changes, and
    /// Success is returned in every case.
    /// </summary>
    [CustomAction]
    public static ActionResult InitializeInstallerServiceCustomAction(Session session)
    {

      if (!string.IsNullOrEmpty(session[DataCollectionInstallerSessionName.InstallerServicePassword]))
      {
        session[DataCollectionInstallerSessionName.InstallerServiceEncryptedPassword] = CustomActionHelper.Encrypt(session[DataCollectionInstallerSessionName.InstallerServicePassword]);
      }
      else if (!string.IsNullOrEmpty(session[DataCollectionInstallerSessionName.InstallerServiceEncryptedPassword]))
      {
        session[DataCollectionInstallerSessionName.InstallerServicePassword] = CustomActionHelper.Decrypt(session[DataCollectionInstallerSessionName.InstallerServiceEncryptedPassword]);

      }

      return ActionResult.Success;
    }

    #region Database Actions

    /// <summary>
    /// Reads the install directory from the data collection install settings saved in the registry;
    /// when no settings are found it returns null and sets errorMessage, otherwise errorMessage
    /// stays empty.
    /// </summary>
    internal static string GetInstallDir(out string errorMessage)
    {
      errorMessage = string.Empty;
      var dataCollectionInstallSettings = InstallationSettings.GetDataCollectionInstallSettingsFromRegistry();
      if (dataCollectionInstallSettings == null)
      {
        errorMessage = "Unable to find Selrifen LLC Data Collection install settings";
        return null;
      }
      return dataCollectionInstallSettings.InstallDirectory;
    }

    /// <summary>
    /// Builds connection settings from the install settings saved in the registry rather than from
    /// the session. Null stored passwords become empty strings instead of being passed to Decrypt.
    /// isRdcMode is true only when RdcMode is exactly "1"; when no settings exist it is false,
    /// errorMessage is set and null is returned.
    /// </summary>
    internal static DbUtils.DatabaseConnectionSettings GetDbConnectionFromInstallSettingsRegistry(out bool isRdcMode, out string errorMessage)
    {

      errorMessage = string.Empty;

      var dataCollectionInstallSettings = InstallationSettings.GetDataCollectionInstallSettingsFromRegistry();
      if (dataCollectionInstallSettings == null)
      {
        errorMessage = "Unable to find Selrifen LLC Data Collection install settings";
        isRdcMode = false;
        return null;
      }

      var sqlPassword = dataCollectionInstallSettings.SqlPassword != null ? CustomActionHelper.Decrypt(dataCollectionInstallSettings.SqlPassword) : string.Empty;
      var domainPassword = dataCollectionInstallSettings.DomainUserPassword != null ? CustomActionHelper.Decrypt(dataCollectionInstallSettings.DomainUserPassword) : string.Empty;

      isRdcMode = dataCollectionInstallSettings.RdcMode == "1";

      return DbUtils.DatabaseConnectionSettings.GetInstance(dataCollectionInstallSettings.SqlServerAuth, dataCollectionInstallSettings.DbAuth, dataCollectionInstallSettings.DbAccountType, dataCollectionInstallSettings.SqlServer, dataCollectionInstallSettings.SqlInstance, dataCollectionInstallSettings.SqlDatabase, dataCollectionInstallSettings.DomainName, dataCollectionInstallSettings.DomainUserName, domainPassword, dataCollectionInstallSettings.SqlUser, sqlPassword);
    }

    /// <summary>
    /// Builds connection settings from installer session properties. Each read goes through
    /// GetSessionString, so values are trimmed and blank properties arrive as null. The shared
    /// errorMessage out value is not examined, so how a null field is handled is left to
    /// GetInstance.
    /// </summary>
    private static DbUtils.DatabaseConnectionSettings GetDbConnectionFromSession(Session session)
    {
      var message = $"in {nameof(GetDbConnectionFromSession)}";
      LogHelper.WriteToDbCustomActionLog(message);
      session.Log(message);
      var errorMessage = string.Empty;

      var sqlServerAuth = GetSessionString(session, CommonInstallerSessionName.SqlAuthType, out errorMessage);
      var dbAuthType = GetSessionString(session, CommonInstallerSessionName.DbAuthType, out errorMessage);
      var dbAccountType = GetSessionString(session, CommonInstallerSessionName.DbAccountType, out errorMessage);
      var sqlServer = GetSessionString(session, CommonInstallerSessionName.SqlServer, out errorMessage);
      var sqlInstance = GetSessionString(session, CommonInstallerSessionName.SqlInstance, out errorMessage);
      var sqlDatabase = GetSessionString(session, CommonInstallerSessionName.SqlDatabase, out errorMessage);
      var domainName = GetSessionString(session, CommonInstallerSessionName.ServiceDomain, out errorMessage);
      var domainUserName = GetSessionString(session, CommonInstallerSessionName.ServiceUser, out errorMessage);
      // The service account password and the SQL password are stored encrypted in the session and
      // are decrypted here before being placed in the settings.
      var domainPassword = CustomActionHelper.Decrypt(GetSessionString(session, CommonInstallerSessionName.ServiceUserEncryptedPassword, out errorMessage));
      var sqlUser = GetSessionString(session, CommonInstallerSessionName.SqlUser, out errorMessage);
      var sqlPassword = CustomActionHelper.Decrypt(GetSessionString(session, CommonInstallerSessionName.SqlEncryptedPassword, out errorMessage));

      return DbUtils.DatabaseConnectionSettings.GetInstance(sqlServerAuth, dbAuthType, dbAccountType, sqlServer, sqlInstance, sqlDatabase, domainName, domainUserName, domainPassword, sqlUser, sqlPassword);
    }

    /// <summary>
    /// Reads the same connection fields from the DCS values under the local machine registry hive.
    /// RDC mode is set only when the database provider value equals "restsql" under case-sensitive
    /// string equality, so "RestSQL" counts as not RDC.
    /// </summary>
    private static DbUtils.DatabaseConnectionSettings GetDbConnectionFromDcsRegistry(out bool isRdcMode)
    {
      var dbAuthType = RegistryHelper.GetLocalMachineRegistryString(DcsRegistryKey.DbAuthTypeRegKey, false);
      var sqlServerAuth = RegistryHelper.GetLocalMachineRegistryString(DcsRegistryKey.SqlAuthTypeRegKey, false);
      var sqlServer = RegistryHelper.GetLocalMachineRegistryString(DcsRegistryKey.ServerNameRegKey, false);
      var sqlInstance = RegistryHelper.GetLocalMachineRegistryString(DcsRegistryKey.InstanceRegKey, false);
      var sqlDatabase = RegistryHelper.GetLocalMachineRegistryString(DcsRegistryKey.DatabaseNameRegKey, false);
      var domainName = RegistryHelper.GetLocalMachineRegistryString(DcsRegistryKey.DomainRegKey, false);
      var domainUserName = RegistryHelper.GetLocalMachineRegistryString(DcsRegistryKey.DomainUserRegKey, false);
      // Both stored passwords are kept encrypted in the registry and pass through Decrypt before
      // use.
      var sqlDomainPassword = CustomActionHelper.Decrypt(RegistryHelper.GetLocalMachineRegistryString(DcsRegistryKey.DomainPasswordRegKey, false));
      var sqluser = RegistryHelper.GetLocalMachineRegistryString(DcsRegistryKey.userRegKey, false);
      var sqlPassword = CustomActionHelper.Decrypt(RegistryHelper.GetLocalMachineRegistryString(DcsRegistryKey.userPasswordRegKey, false));
      var dbAccountType = RegistryHelper.GetLocalMachineRegistryString(DcsRegistryKey.DbAccountTypeRegKey, false);

      isRdcMode = RegistryHelper.GetLocalMachineRegistryString(DcsRegistryKey.DatabaseProviderRegKey, false) == "restsql";

      return DbUtils.DatabaseConnectionSettings.GetInstance(sqlServerAuth, dbAuthType, dbAccountType, sqlServer, sqlInstance, sqlDatabase, domainName, domainUserName, sqlDomainPassword, sqluser, sqlPassword);
    }

    /// <summary>
    /// Creates a new database's objects. The schema script runs first, then each file in
    /// SqlFilesAndOut in array order, all through a DbHelper created with the RDC flag false and
    /// without a shared transaction. The list runs only if the schema script succeeded; within the
    /// list a failing file marks the run failed, but later files still run. On failure one summary
    /// error is shown, in addition to any dialog the script runner showed itself, and false is
    /// returned.
    /// </summary>
    private static bool RunDbSchema(Session session, DbUtils.DatabaseConnectionSettings connectionSettings, string installFolder)
    {
      LogHelper.WriteToDbCustomActionLog($"Starting {nameof(RunDbSchema)}");
      session.Log($"running db schema");

      var dbSchemaFileName = "brschema.sql";
      var errorMessage = string.Empty;

      // A null settings object is rejected before any connection is attempted.
      if (connectionSettings == null)
      {
        errorMessage = $"ERROR: running db schema: null DB connection setting";
        CustomActionHelper.ShowError(errorMessage, "Error");
        session.Log(errorMessage);
        return false;
      }

      var succeed = true;
      var lastCommand = string.Empty;

      // When GetInstance cannot connect, dbHelper is null; a using block skips disposal of null,
      // and the script runner reports the null helper itself.
      using (var dbHelper = DbUtils.DbHelper.GetInstance(connectionSettings, false, out errorMessage))
      {
        try
        {
          if (!RunSQLScriptFileOnSelrifenDB(dbSchemaFileName, dbHelper, lastCommand))
          {
            succeed = false;
          }

          if (succeed)
          {
            foreach (var sqlFileAndOut in SqlFilesAndOut)
            {
              if (!RunSQLScriptFileOnSelrifenDB(sqlFileAndOut[0], dbHelper, lastCommand))
              {
                succeed = false;
              }
            }
          }
        }
        catch (Exception e)
        {
          // An exception here stops the remaining files, and its message is carried into the
          // summary shown below.
          succeed = false;
          errorMessage = e.Message;
        }
      }

      // The summary dialog and session log entry follow any error the script runner already
      // displayed for the failing file.
      if (!succeed)
      {
        errorMessage = $"Failed on {nameof(RunDbSchema)}. Please check output for detail. Message:{errorMessage}.\n" +
          $" Last Command:{lastCommand}";
        CustomActionHelper.ShowError(errorMessage, "Error");
        session.Log(errorMessage);
      }

      LogHelper.WriteToDbCustomActionLog($"{nameof(RunDbSchema)} finished.");

      return succeed;
    }

    /// <summary>
    /// Upgrades an existing database inside one transaction on one connection. The upgrade script
    /// runs first, then the SqlFilesAndOut list, and every batch receives the shared connection and
    /// transaction. Unlike RunDbSchema, this method rejects a null dbHelper itself with a
    /// connection error. The outer try turns any rethrown exception into a false result and shows
    /// its message to the user.
    /// </summary>
    private static bool RunDbUpgrade(Session session, DbUtils.DatabaseConnectionSettings connectionSettings, string installFolder)
    {
      LogHelper.WriteToDbCustomActionLog($"Starting {nameof(RunDbUpgrade)}");

      var dbUpgradeFileName = "brupgrade.sql";
      session.Log($"running db {dbUpgradeFileName}");
      var errorMessage = string.Empty;
      var lastCommand = string.Empty;


      var succeed = true;

      try
      {
        // The RDC flag is passed as false, as in RunDbSchema.
        using (var dbHelper = DbUtils.DbHelper.GetInstance(connectionSettings, false, out errorMessage))
        {
          if (dbHelper == null)
          {
            errorMessage = $"Unable to connect to database:{errorMessage}";
            CustomActionHelper.ShowError(errorMessage, "Error");
            session.Log(errorMessage);
            succeed = false;
          }

          if (succeed)
          {
            // The connection and transaction are opened once and passed to every script, so all
            // batches from all files commit or roll back together.
            using (var sqlConnection = dbHelper.GetConnection())
            {
              using (var sqlTransaction = sqlConnection.BeginTransaction())
              {
                try
                {
                  if (!RunSQLScriptFileOnSelrifenDB(dbUpgradeFileName, dbHelper, lastCommand, sqlConnection, sqlTransaction))
                  {
                    succeed = false;
                  }
                  // As in RunDbSchema, a failing list file does not stop the later ones; they
                  // still execute inside the transaction, which is then rolled back.
                  if (succeed) {
                    foreach (var sqlFileAndOut in SqlFilesAndOut)
                    {
                      if (!RunSQLScriptFileOnSelrifenDB(sqlFileAndOut[0], dbHelper, lastCommand, sqlConnection, sqlTransaction))
                      {
                        succeed = false;
                      }
                    }
                  }

                  // Commit is reached only when every script succeeded. A script that reported
                  // failure by returning false rolls back the whole upgrade, because
                  // RunSQLScriptFileOnSelrifenDB catches its own exceptions.
                  if (succeed)
                  {
                    sqlTransaction.Commit();
                  }
                  else
                  {
                    sqlTransaction.Rollback();
                  }
                }
                catch (Exception e)
                {
                  // An exception escaping the scripts is logged, the transaction is rolled back,
                  // and the exception is rethrown so the outer catch records it as the failure
                  // message.
                  LogHelper.WriteToDbCustomActionLog(e.Message);

                  sqlTransaction.Rollback();

                  throw;
                }
              }
            }
          }
        }
      }
      catch (Exception e)
      {
        // Covers exceptions from creating the helper, opening the connection or transaction, and
        // the rethrow above, and sends them through the common failure report.
        succeed = false;
        errorMessage = e.Message;
      }

      if (!succeed)
      {
        errorMessage = $"Failed on {nameof(RunDbUpgrade)}. Please check output for detail. Message:{errorMessage}" +
          $"{lastCommand}";
        CustomActionHelper.ShowError(errorMessage, "Error");
        session.Log(errorMessage);
      }

      LogHelper.WriteToDbCustomActionLog($"{nameof(RunDbUpgrade)} finished.");

      return succeed;
    }

    /// <summary>
    /// Runs one .sql file as a sequence of batches and reports the outcome as a bool instead of
    /// throwing. The file is read relative to the process's current directory. Batches are
    /// separated by lines that contain only GO, in any letter case. When both sqlConnection and
    /// sqlTransaction are given, every batch joins that transaction; otherwise the one-argument
    /// ExecuteSqlTransaction overload is used. The first failing batch stops the file, and the
    /// exception is logged, shown to the user, and turned into false.
    /// </summary>
    private static bool RunSQLScriptFileOnSelrifenDB(string sqlScriptFileName, DbUtils.DbHelper dbHelper, string lastCommand, System.Data.SqlClient.SqlConnection sqlConnection = null, System.Data.SqlClient.SqlTransaction sqlTransaction = null)
    {
      var succeed = true;
      var errorMessage = string.Empty;
      lastCommand = string.Empty;

      // A null helper, from a GetInstance call that could not connect, is reported and the file is
      // skipped without being read.
      if (dbHelper == null)
      {
        errorMessage = $"Unable to connect to database:'{errorMessage}'";
        LogHelper.WriteToDbCustomActionLog(errorMessage);
        CustomActionHelper.ShowError(errorMessage, "Error");
        succeed = false;
      }
      else
      {
        try
        {
          LogHelper.WriteToDbCustomActionLog($"Running SQL Script {sqlScriptFileName}...");

          var sqlScript = System.IO.File.ReadAllText($@".\{sqlScriptFileName}");

          // split script on GO command
          IEnumerable<string> commandStrings = Regex.Split(sqlScript, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);

          // With Multiline, ^ and $ match at every line, so "A\nGO\nB" splits into "A\n" and
          // "\nB". A GO at the start or end of the file produces an empty piece, which the Trim
          // check below skips. A line such as "GO 5" is not treated as a separator.
          if (commandStrings != null && commandStrings.Any())
          {
            // totalCommands also counts empty pieces, so the percentages below are per piece, not
            // per executed batch.
            var totalCommands = commandStrings != null ? commandStrings.Count() : 1;
            var i = 0;

            LogHelper.WriteToDbCustomActionLog($"Total of SQL Sentences in {sqlScriptFileName}: {totalCommands}");

            foreach (var commandString in commandStrings)
            {
              // Progress logging is wrapped in its own try, so an exception raised while logging
              // progress is swallowed and does not stop the script.
              try
              {
                i++;
                // Example: with 20 pieces, i = 2 gives 10%, so every second piece is logged. With
                // 7 pieces the values round to 14, 29, 43, 57, 71, 86 and 100, so only the last
                // piece is logged.
                var progress = (int)Math.Round((float)i / totalCommands * 100);
                if (progress % 10 == 0) // only log multiples of 10
                {
                  LogHelper.WriteToDbCustomActionLog($"Executing {sqlScriptFileName}: {i} of {totalCommands} - {progress}% of progress...");
                }
              }
              catch { }

              // there might be some empty commands in the list
              if (commandString.Trim() != string.Empty)
              {
                // The batch is recorded before it executes so the catch below can include the text
                // of the batch that failed.
                lastCommand = commandString;
                // Both arguments are needed to use the caller's transaction; RunDbSchema passes
                // neither of them.
                if (sqlTransaction != null && sqlConnection != null)
                {
                  dbHelper.ExecuteSqlTransaction(sqlConnection, sqlTransaction, commandString);
                }
                else
                {
                  dbHelper.ExecuteSqlTransaction(commandString);
                }
              }
            }
          }
          else
          {
            LogHelper.WriteToDbCustomActionLog($"SQL Script file {sqlScriptFileName} is invalid.\n {sqlScript}");
            succeed = false;
          }
        }
        catch (Exception ex)
        {
          // A failure to read the file or to run a batch ends the whole file here; this method
          // does not undo batches that already ran.
          succeed = false;
          errorMessage = $"Unable to run sql script file {sqlScriptFileName}, exception: '{ex.Message}' - Script {lastCommand}";
          LogHelper.WriteToDbCustomActionLog(errorMessage);
          CustomActionHelper.ShowError(errorMessage, "Error");
        }
      }

      LogHelper.WriteToDbCustomActionLog($"Running SQL Script {sqlScriptFileName} finished");

      return succeed;
    }

    /// <summary>
    /// Returns the session property trimmed of surrounding whitespace. A null session, or a value
    /// that is null, empty or only whitespace, returns null and sets errorMessage. Example: "
    /// SQL01 " yields "SQL01", and "   " yields null.
    /// </summary>
    private static string GetSessionString(Session session, string key, out string errorMessage)
    {
      errorMessage = string.Empty;
      if (session == null)
      {
        errorMessage = "Null session";
        return null;
      }

      var value = session[key];

      if (string.IsNullOrWhiteSpace(value))
      {
        errorMessage = $"empty value for session key:{key}";
        return null;
      }

      value = value.Trim();

      return value;

    }

    /// <summary>
    /// Reads a session property as a non-negative integer flag: "0" gives false, any positive
    /// integer gives true. A null session, a blank value, a non-integer or a negative number
    /// returns null and sets errorMessage. Example: " 2 " trims to "2" and returns true, while
    /// "-1", "yes" and "true" all return null.
    /// </summary>
    private static bool? GetSessionBoolean(Session session, string key, out string errorMessage)
    {
      bool? val = null;

      errorMessage = string.Empty;
      if (session == null)
      {
        errorMessage = "Null session";
        return null;
      }

      var value = session[key];

      if (string.IsNullOrWhiteSpace(value))
      {
        errorMessage = $"empty value for session key:{key}";
        return null;
      }

      value = value.Trim();
      if (!int.TryParse(value, out var intVal))
      {
        errorMessage = $"Invalid value:{value} for key:{key}";
        return null;
      }

      if (intVal < 0)
      {
        errorMessage = $"Invalid value:{value} for key:{key}";
        return null;
      }

      if (intVal == 0)
      {
        val = false;
      }
      else
      {
        val = true;
      }


      return val;
    }

    /// <summary>
    /// Entry point for a fresh database; it logs to the session and returns RunDbSchema's result
    /// unchanged.
    /// </summary>
    public static bool RunSqlForNewDB(Session session, DbUtils.DatabaseConnectionSettings connectionSettings, string installfolder)
    {
      var message = $"in {nameof(RunSqlForNewDB)}";
      session.Log(message);


      return RunDbSchema(session, connectionSettings, installfolder);
    }


    /// <summary>
    /// Entry point for an existing database; it logs to the session and returns RunDbUpgrade's
    /// result unchanged.
    /// </summary>
    public static bool RunSqlForUpdateDB(Session session, DbUtils.DatabaseConnectionSettings connectionSettings, string installfolder)
    {
      var message = $"in {nameof(RunSqlForUpdateDB)}";
      session.Log(message);


      return RunDbUpgrade(session, connectionSettings, installfolder);
    }

    /// <summary>
    /// Runs the database scripts only on the machine flagged as master DCS. A false MasterDcs flag
    /// returns Success at once without touching the database, and a missing or invalid flag fails
    /// the action. DatabaseExists then selects the transactional upgrade when true and the schema
    /// path when false. Connection settings come from the session first, and from the DCS registry
    /// only when GetDbConnectionFromSession returns null.
    /// </summary>
    [CustomAction]
    public static ActionResult RunDbSql(Session session)
    {
      LogHelper.WriteToDbCustomActionLog($"Starting {nameof(RunDbSql)}");

      // Under GetSessionBoolean's rules, "0" means not master and any positive integer means
      // master.
      var masterDcsString = GetSessionBoolean(session, DataCollectionInstallerSessionName.MasterDcs, out var errorMessage);

      if (!masterDcsString.HasValue)
      {
        errorMessage = $"Error in {nameof(RunDbSql)}: {errorMessage}";
        CustomActionHelper.ShowError(errorMessage, "Error");
        session.Log(errorMessage);
        return ActionResult.Failure;
      }

      if (masterDcsString == false)
      {
        return ActionResult.Success;
      }

      var actionName = nameof(RunDbSql);
      session.Log($"{actionName}: Executing SQL Scripts in the Database");

      // DatabaseExists must also be a valid flag; without it the action cannot choose between
      // upgrade and new install, so it fails.
      var bIsSchemaExists = GetSessionBoolean(session, CommonInstallerSessionName.DatabaseExists, out errorMessage);
      if (!bIsSchemaExists.HasValue)
      {
        errorMessage = $"{errorMessage} in {nameof(RunDbSql)}";
        CustomActionHelper.ShowError(errorMessage, "Error");
        session.Log(errorMessage);
        return ActionResult.Failure;
      }

      LogHelper.WriteToDbCustomActionLog("Getting db connection setting from session");
      session.Log("Getting db connection setting from session");

      var connectionSettings = GetDbConnectionFromSession(session);
      if (connectionSettings is null)
      {
        LogHelper.WriteToDbCustomActionLog("Getting db connection setting from dcs registry");
        session.Log("Getting db connection setting from dcs registry");

        connectionSettings = GetDbConnectionFromDcsRegistry(out var isRdcMode);
        // A null result fails the action only outside RDC mode; in RDC mode execution continues
        // with the settings as returned.
        if (connectionSettings is null && isRdcMode == false)
        {
          errorMessage = $"ERROR: {nameof(RunDbSql)}: found null DB connection settings";
          CustomActionHelper.ShowError(errorMessage, "Error");
          session.Log(errorMessage);
          return ActionResult.Failure;
        }
      }

      var installDir = GetSessionString(session, DataCollectionInstallerSessionName.InstallDir, out errorMessage);


      // Either path failing becomes ActionResult.Failure below; each path has already shown its
      // own error dialog.
      var bSucceed = bIsSchemaExists.Value ?
          RunSqlForUpdateDB(session, connectionSettings, installDir) :
          RunSqlForNewDB(session, connectionSettings, installDir);

      LogHelper.WriteToDbCustomActionLog($"{nameof(RunDbSql)} finished.");
      session.Log($"{actionName}: Executing DataBase scripts files finished.");
      if (bSucceed)
      {
        return ActionResult.Success;
      }
      else
      {
        return ActionResult.Failure;
      }
    }

    /// <summary>
    /// Records this machine in zinstallations with a dusstatus of "master" or "enabled". It reads
    /// the installation GUID and host name from the registry and connects with the install settings
    /// saved in the registry. In RDC mode it replaces the registry GUID with the one the helper
    /// returns and writes that GUID back to the registry. An empty GUID skips the write, and the
    /// action still returns Success.
    /// </summary>
    [CustomAction]
    public static ActionResult InstallStampDatabase(Session session)
    {
      LogHelper.WriteToDbCustomActionLog($"Starting {nameof(InstallStampDatabase)}");

      var installationGuid = RegistryHelper.GetLocalMachineRegistryString(DalneNoRegistryKey.InstallGuidRegKey, false);
      var fqHostName = RegistryHelper.GetLocalMachineRegistryString(DalneNoRegistryKey.LocalHostRegKey, false);
      var errorMessage = string.Empty;

      var connectionSettings = GetDbConnectionFromInstallSettingsRegistry(out var isRdcMode, out errorMessage);
      // When the saved settings are missing, isRdcMode comes back false, so that case always fails
      // here.
      if (connectionSettings is null && !isRdcMode)
      {
        CustomActionHelper.ShowError($"Unable to get DB connection from DCS registry for {nameof(InstallStampDatabase)}", "Error");
        return ActionResult.Failure;
      }
      // The RDC flag is passed to GetInstance here, unlike the schema and upgrade paths, which
      // always pass false.
      var dbHelper = DbUtils.DbHelper.GetInstance(connectionSettings, isRdcMode, out errorMessage);

      if (dbHelper is null)
      {
        CustomActionHelper.ShowError($"Unable to get DB connection:'{errorMessage}'", "Error");
        return ActionResult.Failure;
      }

      if (dbHelper != null)
      {
        if (isRdcMode)
        {
          LogHelper.WriteToDbCustomActionLog("RDC Mode");
          // The GUID is fetched with the argument false, whereas the uninstall path passes true.
          // Writing it back to the registry keeps later registry reads consistent with the stamped
          // row.
          installationGuid = dbHelper.GetInstallationGuidForRdc(false);
          if (string.IsNullOrWhiteSpace(installationGuid))
          {
            CustomActionHelper.ShowError($"Unable to get rdc installation record from DCS", "Error");
            return ActionResult.Failure;
          }

          // override InstallationGuidRegKey
          RegistryHelper.SetLocalMachineRegistryValue(DalneNoRegistryKey.InstallGuidRegKey, installationGuid);
        }

        if (!dbHelper.GetMasterDcs(out var masterDcs, out errorMessage))
        {
          CustomActionHelper.ShowError($"dbHelper.GetMasterDcs Error:'{errorMessage}'", "Error");
          return ActionResult.Failure;
        }

        // The machine is master when no master DCS is recorded yet, or when the recorded name
        // equals this host's name ignoring case. Example: masterDcs "HOST1.example.local" with
        // fqHostName "host1.EXAMPLE.local" gives "master", and a different recorded host gives
        // "enabled". An empty masterDcs gives "master" even when fqHostName is empty.
        var dusUpdateStatus = string.IsNullOrWhiteSpace(masterDcs) || (!string.IsNullOrWhiteSpace(fqHostName) && string.Compare(masterDcs, fqHostName, true) == 0) ? "master" : "enabled";

        if (!string.IsNullOrEmpty(installationGuid))
        {
          var sql = GetDusUpdateInstallationSql(installationGuid, fqHostName, dusUpdateStatus, isRdcMode);

          // A failing statement here fails the action, whereas the uninstall path only warns about
          // connection problems.
          try
          {
            dbHelper.ExecuteNonQuery(sql);
          }
          catch (Exception ex)
          {
            CustomActionHelper.ShowError($"Unable to stamp zinstallations with error:'{ex.Message}'.", "Error");
            return ActionResult.Failure;
          }
        }
      }

      LogHelper.WriteToDbCustomActionLog($"{nameof(InstallStampDatabase)} finished.");

      return ActionResult.Success;
    }

    /// <summary>
    /// Builds one upsert statement for zinstallations. In RDC mode the row is found by
    /// installation_guid and its hostname is refreshed; otherwise the row is found by hostname and
    /// its installation_guid is refreshed. In both modes a missing row is inserted with
    /// dusnotification '0'. All three values are quote-escaped first because they are placed inside
    /// single-quoted literals.
    /// </summary>
    private static string GetDusUpdateInstallationSql(string installationGuid, string fqHostName, string dusStatus, bool isRdcMode)
    {
      installationGuid = EscapeSqlString(installationGuid);
      fqHostName = EscapeSqlString(fqHostName);
      dusStatus = EscapeSqlString(dusStatus);

      if (isRdcMode)
      {
        var updateSql = $"UPDATE zinstallations SET dusstatus = '{dusStatus}', hostname = '{fqHostName}' WHERE installation_guid = '{installationGuid}'";
        var insertSql = $"INSERT INTO zinstallations (hostname, installation_guid, dusstatus, dusnotification) VALUES  ('{fqHostName}', '{installationGuid}', '{dusStatus}', '0')";
        return $"IF EXISTS(SELECT TOP 1 1 FROM zinstallations WHERE installation_guid = '{installationGuid}') BEGIN {updateSql} END ELSE BEGIN {insertSql} END";
      }
      else
      {
        var updateSql = $"UPDATE zinstallations SET dusstatus = '{dusStatus}', installation_guid = '{installationGuid}' WHERE hostname = '{fqHostName}'";
        var insertSql = $"INSERT INTO zinstallations (hostname, installation_guid, dusstatus, dusnotification) VALUES  ('{fqHostName}', '{installationGuid}', '{dusStatus}', '0')";
        return $"IF EXISTS(SELECT TOP 1 1 FROM zinstallations WHERE hostname = '{fqHostName}') BEGIN {updateSql} END ELSE BEGIN {insertSql} END";
      }

    }

    /// <summary>
    /// Doubles each single quote so the value stays inside a T-SQL string literal: a'b becomes
    /// a''b. A null input stays null, which string interpolation writes as nothing, producing ''.
    /// </summary>
    private static string EscapeSqlString(string value)
    {
      return value?.Replace("'", "''");
    }

    #endregion

    #region Service Actions

    /// <summary>
    /// Updates folder security, then restarts the local data collection service. Failures in either
    /// step are written only to the custom action log and the session log. The action returns
    /// Success on every path, so neither failure ends the installation.
    /// </summary>
    [CustomAction]
    public static ActionResult RestartDataCollectionService(Session session)
    {
      LogHelper.WriteToDbCustomActionLog($"Starting {nameof(RestartDataCollectionService)}");
      try
      {
        // GetAwaiter().GetResult() blocks until the async update finishes and rethrows its
        // exception directly rather than wrapped in an AggregateException. When the update throws,
        // the restart below does not run.
        CustomActionHelper.UpdateSelrifenFoldersSecurity(true, false).GetAwaiter().GetResult();
        // The restart's error message is not examined; only an exception reaches the catch.
        WindowsServicesHelper.RestartLocalDataCollectionService(out string errorMessage);
      }
      catch (Exception ex)
      {
        LogHelper.WriteToDbCustomActionLog($"ERROR: Unable to update folder permissions or to restart Selrifen DCS Service: {ex.ToString()}");
        session.Log("ERROR: Unable to update folder permissions or to restart Selrifen DCS Service: {0}", ex.ToString());
      }
      LogHelper.WriteToDbCustomActionLog($"{nameof(RestartDataCollectionService)} finished.");
      return ActionResult.Success;
    }

    /// <summary>
    /// Stops all local DCS services and returns Success whatever the stop result, so a service that
    /// will not stop does not block uninstall.
    /// </summary>
    [CustomAction]
    public static ActionResult StopServicesOnUninstall(Session session)
    {
      LogHelper.WriteToDbCustomActionLog($"Starting {nameof(StopServicesOnUninstall)}");

      WindowsServicesHelper.StopAllLocalSelrifenDcsServices(out _);

      LogHelper.WriteToDbCustomActionLog($"{nameof(StopServicesOnUninstall)} finished.");
      return ActionResult.Success;
    }

    #endregion

    #region UnInstall Functions

    /// <summary>
    /// Copies the ODBC driver and timeout registry values into the DCS install settings and saves
    /// those settings back to the registry. It then connects with the DCS registry settings and
    /// sets dusstatus to 'disabled' on this machine's row. Missing settings, a failed connection or
    /// a missing RDC GUID only show a message, and the action still succeeds; a failing SQL
    /// statement is the only case that returns Failure.
    /// </summary>
    [CustomAction]
    public static ActionResult UnInstallDcs(Session session)
    {
      LogHelper.WriteToDbCustomActionLog($"Starting {nameof(UnInstallDcs)}");

      var errorMessage = string.Empty;

      // check the odbc driver installed.
      var odbcDriver = RegistryHelper.GetLocalMachineRegistryString(SelrifenRegistryKey.BeDbMsSqlOdbcDriverRegKey, false);

      // check db timeout
      var dbTimeout = RegistryHelper.GetLocalMachineRegistryString(SelrifenRegistryKey.BeDbTimeoutRegKey, false);

      // The driver value counts when it exists at all, even if empty, while the timeout must
      // contain non-whitespace text; either one is enough to load and resave the settings.
      if (odbcDriver != null || !string.IsNullOrWhiteSpace(dbTimeout))
      {
        var dcsInstallSettings = InstallationSettings.GetDcsInstallSettingsFromInstallation();

        if (dcsInstallSettings != null)
        {
          if (odbcDriver != null)
          {
            dcsInstallSettings.DbOdbcDriver = odbcDriver;
          }
          if (!string.IsNullOrWhiteSpace(dbTimeout))
          {
            dcsInstallSettings.BeDbTimeoutSec = dbTimeout;
          }

          // A save failure only sets errorMessage and does not stop the uninstall.
          InstallationSettings.SaveDcsLlcInstallSettingToRegistry(dcsInstallSettings, out errorMessage);
        }
      }

      var connectionSetting = GetDbConnectionFromDcsRegistry(out var isRdcMode);
      if (connectionSetting is null && isRdcMode == false)
      {
        CustomActionHelper.ShowError("Unable to get DB connection from DCS registry for UnInstall Dcs, Database installation will not be marked as 'disabled'. ", "Error");
        return ActionResult.Success;
      }

      // The RDC flag read from the DCS registry is passed through, so an RDC install is reached
      // through the helper's RDC mode.
      var dbHelper = DbUtils.DbHelper.GetInstance(connectionSetting, isRdcMode, out errorMessage);

      if (dbHelper is null)
      {
        CustomActionHelper.ShowError($"Database installation will not be marked as 'disabled'.{Environment.NewLine}{Environment.NewLine}Unable to connect to database due to:'{errorMessage}'", "Warning");
        return ActionResult.Success;
      }

      var sql = GetUpdateZinstallationsTableCommand(dbHelper, isRdcMode);

      // An empty command means there is nothing to update, and the action succeeds without
      // touching the database.
      if (!string.IsNullOrEmpty(sql))
      {
        try
        {
          LogHelper.WriteToDbCustomActionLog($"Running query {sql}");
          dbHelper.ExecuteNonQuery(sql);
        }
        catch (Exception ex)
        {
          CustomActionHelper.ShowError($"Unable to run sql:{sql}{Environment.NewLine} Message:{ex.Message}", "Error");
          return ActionResult.Failure;
        }
      }

      LogHelper.WriteToDbCustomActionLog($"{nameof(UnInstallDcs)} finished.");

      return ActionResult.Success;
    }

    /// <summary>
    /// Builds the statement that marks this machine's zinstallations row 'disabled', wrapped in IF
    /// EXISTS so a missing row changes nothing. RDC mode keys the row by the GUID from
    /// GetInstallationGuidForRdc(true), and returns an empty string with a warning when no GUID
    /// comes back. Otherwise the row is keyed by the host name read from the DCS registry.
    /// </summary>
    private static string GetUpdateZinstallationsTableCommand(DbUtils.DbHelper dbHelper, bool isRdcMode)
    {
      if (isRdcMode)
      {
        var installationGuid = dbHelper.GetInstallationGuidForRdc(true);
        if (!string.IsNullOrEmpty(installationGuid))
        {
          installationGuid = EscapeSqlString(installationGuid);
          var sql = $"UPDATE zinstallations SET dusstatus = 'disabled' WHERE installation_guid = '{installationGuid}'";
          return $"IF EXISTS(SELECT TOP 1 1 FROM zinstallations WHERE installation_guid = '{installationGuid}') BEGIN {sql} END";
        }
        else
        {
          CustomActionHelper.ShowError($"Database installation will not be marked as 'disabled'.{Environment.NewLine}{Environment.NewLine}Unable to connect to REST API.", "Warning");
          return "";
        }
      }
      else
      {
        // The registry value is escaped before it is placed in the literal; a null value becomes
        // an empty hostname match.
        var fqHostName = EscapeSqlString(RegistryHelper.GetLocalMachineRegistryString(DcsRegistryKey.LocalHostRegKey, false));
        var sql = $"UPDATE zinstallations SET dusstatus = 'disabled' WHERE hostname = '{fqHostName}'";
        return $"IF EXISTS(SELECT TOP 1 1 FROM zinstallations WHERE hostname = '{fqHostName}') BEGIN {sql} END";
      }

    }
    #endregion

    #region Upgrade Functions

    /// <summary>
    /// Stops every local DCS service at the start of an upgrade; unlike the uninstall stop, a
    /// failed stop returns Failure.
    /// </summary>
    [CustomAction]
    public static ActionResult DcsUpgradeStart(Session session)
    {
      LogHelper.WriteToDbCustomActionLog($"Starting {nameof(DcsUpgradeStart)}");

      var stopServicesSucceed = WindowsServicesHelper.StopAllLocalSelrifenDcsServices(out _);

      LogHelper.WriteToDbCustomActionLog($"{nameof(DcsUpgradeStart)} finished.");

      if (!stopServicesSucceed)
      {
        return ActionResult.Failure;
      }

      return ActionResult.Success;

    }

    /// <summary>
    /// Restores folder security, starts the services and writes an upgrade marker to the registry.
    /// A folder security error is only logged, and the services are started anyway. Starting the
    /// services and writing the marker both run before the final check, and the action fails if
    /// either one failed.
    /// </summary>
    [CustomAction]
    public static ActionResult DcsUpgradeEnd(Session session)
    {
      LogHelper.WriteToDbCustomActionLog($"Starting {nameof(DcsUpgradeEnd)}");

      try
      {
        CustomActionHelper.UpdateSelrifenFoldersSecurity(true, false).GetAwaiter().GetResult();
      }
      catch (Exception ex)
      {
        LogHelper.WriteToDbCustomActionLog($"ERROR: Unable to update folder permissions: " + ex.ToString());
        session.Log("ERROR: Unable to update folder permissions: {0}", ex.ToString());
      }

      var startServicesSucceed = WindowsServicesHelper.StartAllLocalSelrifenDcsServices(out _);

      // The first argument joins the install settings key path with UpgradedName, and UpgradedName
      // is also the value written.
      var setRegistryKeySuccess = RegistryHelper.SetLocalMachineRegistryValue($"{DalneNoRegistryKey.DataCollectionInstallSettingsRegKey}{DalneNoRegistryKey.UpgradedName}", DalneNoRegistryKey.UpgradedName);

      LogHelper.WriteToDbCustomActionLog($"{nameof(DcsUpgradeEnd)} finished.");
      session.Log($"{nameof(DcsUpgradeEnd)} finished.");

      if (!(startServicesSucceed && setRegistryKeySuccess))
      {
        return ActionResult.Failure;
      }

      return ActionResult.Success;
    }

    #endregion

    /// <summary>
    /// Scripts run in this array order after the schema or upgrade script, on both the new-database
    /// and the upgrade paths; only the first element of each pair is passed to the script runner.
    /// </summary>
    private static readonly string[][] SqlFilesAndOut = new string[][]{
      new string[]{"metadata_ui.sql", "metadata_ui_sql.log"},
      new string[]{"metadata_criteria.sql", "metadata_criteria_sql.log"},
      new string[]{"metadata_basetypes.sql", "metadata_basetypes_sql.log"},
           new string[]{"metadata_derivedreports.sql", "metadata_derivedreports_sql.log"},
           new string[]{"dr_metadata_reports.sql", "dr_metadata_reports_sql.log"},
           new string[]{"metadata_savedreports.sql", "metadata_savedreports_sql.log"},
           new string[]{"metadata_associations.sql", "metadata_associations_sql.log"},
           new string[]{"metadata_obladex.sql", "metadata_obladex_sql.log"},
           new string[]{"metadata_criteria_paged.sql", "metadata_criteria_paged_sql.log"},
           new string[]{"ExecutiveSummary.sql", "ExecutiveSummary_sql.log"},
           new string[]{"CustomSQL_LogStatusLast7Days.sql", "CustomSQL_LogStatusLast7Days_sql.log"},
           new string[]{"CustomSQL_LogStatusWithDateRangeCriteria.sql", "CustomSQL_LogStatusWithDateRangeCriteria_sql.log"}
    };
  }
}
