/*
 * Models one backup job with its organization, type, start and end times, status, server and
 * backup content. The content nests twice: PhoenixBackupContent names a rule and wraps
 * PhoenixBackupContentInternal, whose arrays list the folders to back up and the subfolders and
 * files to exclude.
 */
using System;
using RestSharp;
using System.Runtime.CompilerServices;
using System.Net.NetworkInformation;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PhoenixREST.Api.Model
{
    public class PhoenixBackupJob
    {
        public string organizationName { get; set; }
        public int jobID { get; set; }
        public string jobType { get; set; }
        public DateTime startTime { get; set; }
        public DateTime endTime { get; set; }
        public string status { get; set; }
        public PhoenixBackupContent backupContent { get; set; }
        public string serverName { get; set; }
    }

    public class PhoenixBackupContent
    {
        public string ruleName { get; set; }
        public PhoenixBackupContentInternal backupContent { get; set; }
    }

    public class PhoenixBackupContentInternal
    {
        public string[] backupFolders { get; set; }
        public string[] excludeSubfolders { get; set; }
        public string[] excludeBackupFiles { get; set; }
    }
}
