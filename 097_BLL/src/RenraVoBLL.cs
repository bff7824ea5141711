/*
 * Connects RenraVo requests to RenraVoDAL. It resolves a request's product name and command before
 * running a task, and starts log collection on a list of servers. It also packs selected debug
 * files into an in-memory zip archive, marking each file as downloaded through the DAL as it is
 * added.
 */
using DAL;
using Entities;
using System;
using System.Collections.Generic;
using System.Data;
using Common;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.IO.Compression;
using Common.Enums;

namespace BLL
{
    public class RenraVoBLL
    {
        /// <summary>
        /// The product is the display name of the request's server product, and the command is
        /// CommandType with every "BoSup" removed; for example, "BoSupLogs" becomes "Logs".
        /// </summary>
        public static int RunRenraVoSynchronous(string taskType, string serverName, int requestId, string engineName, MemoryStream ms, string error)
        {
            Entities.Request request = RequestDAL.Instance.GetRequestById(requestId);
            BackupProduct backupProduct = BackupProductDAL.Instance.GetBackupProductByServerId(request.ServerId);
            string product = backupProduct.DisplayName;
            string command = request.CommandType.Replace("BoSup", "");
            return RenraVoDAL.Instance.RunRenraVoSynchronous(taskType, product, serverName, command, requestId, engineName, ms, error);
        }

        /// <summary>
		/// Generates bpsupport logs on the specified server.
		/// </summary>
		/// <param name="requestorName"> sid of the current user </param>
		/// <param name="serverIds"> serverids to run </param>
        /// <returns></returns>
        public static Dictionary<int, Common.Enums.EDBResult> CollectLogCapture(string requestorName, string commandType, int[] serverIds)
        {
            // A null or empty server list returns null, not an empty dictionary.
            if (serverIds == null || serverIds.Length == 0)
            {
                return null;
            }

            // Keeps one result per server id; a duplicate id makes Dictionary.Add throw after the
            // earlier servers have already been processed.
            var retVal = new Dictionary<int, Common.Enums.EDBResult>();
            for (int i = 0; i < serverIds.Length; i++)
            {
                retVal.Add(serverIds[i], RenraVoDAL.Instance.CollectLogCapture(serverIds[i], requestorName, commandType));
            }
            return retVal;
        }

        /// <summary>
        /// Makes a zip file from the list of Report Server Debug files and returns a MemoryStream with the file
        /// </summary>
        /// <param name="debugFiles"></param>
        /// <returns></returns>
        public static MemoryStream GetSelectedDebugFiles(List<string> debugFiles)
        {
            // Entry names keep only the text after the last backslash, so two paths ending in the
            // same file name produce two entries with the same name.
            using (var zipMs = new MemoryStream())
            {
                // The true argument keeps zipMs open when the archive is disposed; disposal writes
                // the archive's central directory, so the copy below must come after this block.
                using (ZipArchive zip = new ZipArchive(zipMs, ZipArchiveMode.Create, true))
                {
                    foreach (var fileName in debugFiles)
                    {
                        string fileNameShort = fileName.Substring(fileName.LastIndexOf('\\') + 1);

                        var zipEntry = zip.CreateEntry(fileNameShort);

                        byte[] file = System.IO.File.ReadAllBytes(fileName);

                        using (var zipEntryStream = zipEntry.Open())
                        using (var fileStream = new MemoryStream(file))
                        {
                            fileStream.CopyTo(zipEntryStream);
                        }

                        //Update downloaded status
                        RenraVoDAL.Instance.UpdateDownloadStatus(fileName);
                    }
                }

                // A separate stream is returned because zipMs is disposed when the using block
                // ends; the caller owns msRet.
                var msRet = new MemoryStream();
                zipMs.Seek(0, SeekOrigin.Begin);
                zipMs.CopyToAsync(msRet);
                msRet.Seek(0, SeekOrigin.Begin);
                return msRet;

            }
        }
    }
}
