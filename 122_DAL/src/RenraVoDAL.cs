/*
 * Manages log capture files and their database records. RunRenraVoSynchronous optionally writes a
 * captured zip under a configured folder, checking that the built paths stay inside it, and then
 * records the outcome with UpdateLogCapture. CollectLogCapture starts a collection and returns the
 * result code from an output parameter, and PruneDebugLogCaptureFiles asks the database which
 * captures to remove and deletes those files from disk. All database calls go through the
 * inherited ItemDAO helpers on the single shared instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using Common;
using Common.Enums;
using Entities;

namespace DAL
{
    public sealed class RenraVoDAL : ItemDAO<RenraVo, RenraVoMaterializator>
    {
        private RenraVoDAL() { }

        /// <summary>
        /// Keys are compared case-sensitively by the default comparer, so "systemEvents" matches
        /// only with that exact casing.
        /// </summary>
        private static Dictionary<string, string> mapTaskTypeToCommandType = new Dictionary<string, string>()
            {
                {"backup","BoSupBackupActivity"},
                {"inprogressjobs","BoSupInProgressJobs"},
                {"mediainventory","BoSupMediaInventory"},
                {"disasterrecovery","BoSupDisasterRecovery"},
                {"systemEvents","BoSupSystemEvents"},
                {"mediaop","BoSupMediaActivity"},
                {"policy","BoSupPolicyUpdate"},
                {"custom","BoSupCustomUpdate"},
                {"storage","BoSupStorage"}
            };

        /// <summary>
        /// The instance is shared through the ItemDAO&lt;RenraVo,
        /// RenraVoMaterializator&gt; static slot.
        /// </summary>
        public static RenraVoDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new RenraVoDAL();

                return (_instance as RenraVoDAL);
            }
        }

        public int RunRenraVoSynchronous(string taskType, string productName, string serverName, string updateType, int requestId, string engineName, MemoryStream ms, string error)
        {
            string debugFile = null;
            if (ms != null)
            {
                string debugBasePath = ConfigParamDAL.GetConfigParam("AutoDebugFilePath");
                // Path.Combine discards earlier parts when a later one is rooted, so
                // caller-supplied names can point anywhere; the containment check runs before the
                // folder is created.
                string debugFilePath = Path.Combine(debugBasePath, engineName, serverName, taskType);
                EnsureWithinFolder(debugBasePath, debugFilePath);
                if (!Directory.Exists(debugFilePath))
                    Directory.CreateDirectory(debugFilePath);

                // The name joins product, server and update type with a local timestamp to the
                // second; FileMode.Create overwrites, so two calls in the same second with the
                // same names keep only the last file.
                debugFile = Path.Combine(debugFilePath, string.Format("{0}_{1}_{2}_{3:yyyy-MM-dd_HHmmss}.zip", productName, serverName, updateType, DateTime.Now));
                // Checked again because productName, serverName and updateType can carry
                // separators that move the file out of its folder.
                EnsureWithinFolder(debugFilePath, debugFile);

                using (FileStream stream = new FileStream(debugFile, FileMode.Create, FileAccess.Write))
                {
                    // Rewinds so the whole stream is copied even if the caller left its position
                    // at the end; the caller's stream is closed afterwards.
                    ms.Seek(0, SeekOrigin.Begin);
                    ms.CopyTo(stream);
                    ms.Close();
                }
            }

            List<SqlParameter> commandParameters = new List<SqlParameter>();
            commandParameters.AddInputParameter("@logFileName", SqlDbType.VarChar, debugFile);
            commandParameters.AddInputParameter("@requestId", SqlDbType.Int, requestId);
            commandParameters.AddInputParameter("@error", SqlDbType.VarChar, error);

            return Execute_StoredProcedure("UpdateLogCapture", commandParameters);
        }

        /// <summary>
        /// Both paths are resolved to full form and stripped of trailing separators, then compared
        /// without regard to case. The path passes if it equals the base or starts with the base
        /// plus a separator: with base C:\logs, C:\logs\a passes but C:\logs2\a fails. An empty or
        /// null base means the current directory.
        /// </summary>
        private static void EnsureWithinFolder(string baseFolder, string path)
        {
            string fullBase = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string fullPath = Path.GetFullPath(path)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            if (!string.Equals(fullPath, fullBase, StringComparison.OrdinalIgnoreCase)
                && !fullPath.StartsWith(fullBase + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Log capture path is outside the configured folder.", "path");
            }
        }

        /// <summary>
        /// The file name is the only value the procedure receives.
        /// </summary>
        public int UpdateDownloadStatus(string debugFile)
        {
            List<SqlParameter> commandParameters = new List<SqlParameter>();
            commandParameters.AddInputParameter("@logFileName", SqlDbType.VarChar, debugFile);
            return Execute_StoredProcedure("UpdateLogCaptureDownloadStatus", commandParameters);
        }

        public EDBResult CollectLogCapture(int serverId, string requestorName, string commandType)
        {
            List<SqlParameter> commandParameters = new List<SqlParameter>();
            commandParameters.AddInputParameter("@server_id", SqlDbType.Int, serverId);
            commandParameters.AddInputParameter("@username", SqlDbType.VarChar, requestorName);
            commandParameters.AddInputParameter("@commandtype", SqlDbType.VarChar, commandType);
            // The output parameter is added last because its value is read from the final list
            // position after the run.
            commandParameters.AddOutputParameter("@errorcode", SqlDbType.Int);

            Log.Info("UmpRunLogCaptureCollection - server id: " + serverId.ToString() + " username: " + requestorName + " commandtype: " + commandType);

            // execute stored procedure and set err object members
            Execute_StoredProcedure("UmpRunLogCaptureCollection", commandParameters);
            int resultCode = (int)commandParameters[commandParameters.Count - 1].Value;

            return (EDBResult)resultCode;
        }

        /// <summary>
        /// Deletes the physical LogCapture files if they meet the purge criteria
        /// </summary>
        public void PruneDebugLogCaptureFiles()
        {
            Log.Info("Launching Selrifen Support Log and Capture pruning");

            string configRetention = ConfigParamDAL.GetConfigParam("BoSupLogCaptureRetentionDays");
            int retentionDays = 0;
            // Any value that does not parse as an integer, including a missing one, falls back to
            // 3 days; parsed values such as 0 are used as given.
            if (!Int32.TryParse(configRetention, out retentionDays))
            {
                retentionDays = 3;
            }

            List<SqlParameter> commandParameters = new List<SqlParameter>();
            commandParameters.AddInputParameter("@retentionDays", SqlDbType.Int, retentionDays);

            // The procedure returns the captures to remove; only their file names are used here.
            List<RenraVo> logCaptures = this.Execute_GetList("UmpPruneLogCapture", commandParameters);

            foreach (RenraVo logCapture in logCaptures)
            {
                // File.Delete does not fail when the file is already gone, so such entries are
                // still logged as deleted.
                File.Delete(logCapture.LogCaptureFileName);
                Log.Info(string.Format("   Deleted file {0}", logCapture.LogCaptureFileName));
            }

            Log.Info("Selrifen Support Log and Capture pruning completed");
        }
    }
}
