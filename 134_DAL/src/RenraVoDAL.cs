/*
 * Manages product log capture files. It writes an uploaded capture archive under the configured
 * debug folder and records its path, asks for a new collection, marks downloads, and prunes old
 * captures by deleting the files whose paths the database returns. Database work goes through the
 * ItemDAO helpers, with RenraVoMaterializator mapping returned rows. This sealed singleton has no
 * error handler, so SQL failures reach callers as exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

using Entities;
using Common;
using Common.Enums;
using Standard;

namespace DAL
{
    public sealed class RenraVoDAL : ItemDAO<RenraVo, RenraVoMaterializator>
    {
        /// <summary>
        /// Private, so the only instance comes from Instance.
        /// </summary>
        private RenraVoDAL() { }

        public static RenraVoDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RenraVoDAL();
                }
                return (RenraVoDAL)_instance;
            }
        }

        public int RunRenraVoSynchronous(string taskType, string productName, string serverName, string updateType, int requestId,
            string engineName, MemoryStream ms, string error)
        {
            string logFileName = null;

            if(ms != null)
            {
                string baseFolder = ConfigParamDAL.GetConfigParam("AutoDebugFilePath");
                // Path.Combine drops earlier parts when a later segment is rooted, and ".."
                // segments can climb upward, so the result is checked before anything is written.
                string errorFileFolder = Path.Combine(baseFolder, engineName, serverName, taskType);

                if (!IsInsideFolder(baseFolder, errorFileFolder))
                {
                    throw new ArgumentException("The log capture folder must be located under the configured debug file path.");
                }

                // Example prod_serv1_Log and Capture_2019-07-19_070344.zip
                string fileName = string.Format("{0}_{1}_{2}_{3:yyyy-MM-dd_HHmmss}.zip", productName, serverName, updateType, DateTime.Now);

                // The name contains productName, serverName and updateType, so a separator in any
                // of them is rejected here. For example, "a/b" gives GetFileName "b", which does
                // not match.
                if (Path.IsPathRooted(fileName) || !string.Equals(Path.GetFileName(fileName), fileName, StringComparison.Ordinal))
                {
                    throw new ArgumentException("The log capture file name must not contain a path.");
                }

                // CreateDirectory also creates any missing parent folders.
                if (!Directory.Exists(errorFileFolder))
                {
                    Directory.CreateDirectory(errorFileFolder);
                }

                logFileName = Path.Combine(errorFileFolder, fileName);

                // FileMode.Create replaces an existing file of the same name, such as a second
                // capture for the same product, server and update type in the same second.
                using (FileStream fstream = new FileStream(logFileName, FileMode.Create, FileAccess.Write))
                {
                    // Rewinding copies the whole stream even if it was left at its end. Closing it
                    // afterwards makes it unusable for the caller.
                    ms.Seek(0, SeekOrigin.Begin);
                    ms.CopyTo(fstream);
                    ms.Close();
                }
            }

            List<SqlParameter> commandParameter = new List<SqlParameter>();
            commandParameter.AddInputParameter("@logFileName", SqlDbType.VarChar, logFileName);
            commandParameter.AddInputParameter("@requestId", SqlDbType.Int, requestId);
            commandParameter.AddInputParameter("@error", SqlDbType.VarChar, error);

            return Execute_StoredProcedure("UpdateLogCapture", commandParameter);
        }

        private static bool IsInsideFolder(string baseFolder, string path)
        {
            // An empty base resolves to the current directory. Adding a trailing separator stops a
            // base like logs from matching logs2. For example, logs/../x resolves outside logs/
            // and returns false.
            string fullBase = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            fullBase = fullBase.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        public int UpdateDownloadStatus(string debugFile)
        {
            List<SqlParameter> commandParameter = new List<SqlParameter>();
            commandParameter.AddInputParameter("@logFileName", SqlDbType.VarChar, debugFile);

            return Execute_StoredProcedure("UpdateLogCaptureDownloadStatus", commandParameter);
        }

        #region log capture collection

        /// <summary>
        /// Keys are compared case-sensitively with the default comparer, and "systemEvents" is the
        /// only mixed-case key.
        /// </summary>
        static Dictionary<string, string> mapTaskTypeToCommandType = new Dictionary<string, string>
        {
            {"backup", "BoSupBackupActivity"},
            {"inprogressjobs", "BoSupInProgressJobs"},
            {"mediainventory", "BoSupMediaInventory"},
            {"disasterrecovery", "BoSupDisasterRecovery"},
            {"systemEvents", "BoSupSystemEvents"},
            {"mediaop", "BoSupMediaActivity"},
            {"policy", "BoSupPolicyUpdate"},
            {"custom", "BoSupCustomUpdate"},
            { "storage", "BoSupStorage"}
        };

        /// <summary>
        /// Collect the logs and capture from a product by running a stored procedure on the backup server.
        /// This procedure checks it's own queue table to see if a request has already been submitted within the last
        /// few minutes. If it has, the procedure will return that the request has already been submitted and the
        /// caller does not have to retry. Otherwise, the stored procedure will write a request into the queue table
        /// and the UMP service will start seeing updates via the UpdateLogCapture procedure.
        /// </summary>
        /// <returns>The result code set by the stored procedure</returns>
        public EDBResult CollectLogCapture(int serverId, string requestorName, string commandType)
        {
            List<SqlParameter> commandParameter = new List<SqlParameter>();
            commandParameter.AddInputParameter("@server_id", SqlDbType.Int, serverId);
            commandParameter.AddInputParameter("@username", SqlDbType.VarChar, requestorName);
            commandParameter.AddInputParameter("@commandtype", SqlDbType.VarChar, commandType);
            // The output parameter is added last because the result is read back from the last
            // list position.
            commandParameter.AddOutputParameter("@errorcode", SqlDbType.Int);

            Log.Info("UmpRunLogCaptureCollection - server id: " + serverId + " username: " + requestorName + " commandtype: " + commandType);
            Execute_StoredProcedure("UmpRunLogCaptureCollection", commandParameter);
            // The value is read only after the procedure runs, because the output is filled by the
            // call.
            return (EDBResult)commandParameter[commandParameter.Count - 1].Value;
        }

        public void PruneDebugLogCaptureFiles()
        {
            Log.Info("Launching Selrifen Support Log and Capture pruning");

            // A missing or non-integer setting falls back to 3 days.
            if(!int.TryParse(ConfigParamDAL.GetConfigParam("BoSupLogCaptureRetentionDays"), out int pruneAgeDays))
            {
                pruneAgeDays = 3;
            }

            List<SqlParameter> commandParameter = new List<SqlParameter>();
            commandParameter.AddInputParameter("@retentionDays", SqlDbType.Int, pruneAgeDays);

            // The procedure returns the pruned rows, and each row's file path is then deleted from
            // disk.
            List<RenraVo> prunedItems = Execute_GetList("UmpPruneLogCapture", commandParameter);

            foreach (RenraVo item in prunedItems)
            {
                // File.Delete does nothing for a missing file, but any other IO error stops the
                // loop, so later files stay on disk.
                File.Delete(item.LogCaptureFileName);
                Log.Info(string.Format("   Deleted file {0}", item.LogCaptureFileName));
            }

            Log.Info("Selrifen Support Log and Capture pruning completed");
        }

        #endregion
    }
}
