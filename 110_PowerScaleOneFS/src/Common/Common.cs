/*
 * Holds the helpers and constants shared by code that collects PowerScale OneFS cluster data over
 * the REST API or over SSH. Utils unwraps JSON that arrives as a quoted string before
 * deserializing it. It also routes log messages either to the console, under the Testing
 * environment, or to Logger. Constants groups REST endpoint templates whose {0} takes an API
 * version, cookie and header names, SSH command templates with named placeholders, and log message
 * templates keyed by name.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Web;
using PowerScaleOneFS.Dto;
using Newtonsoft.Json;
using System.Net;

namespace PowerScaleOneFS.Common
{
    public static class Utils
    {
        public enum LogType { DomInfo, Info, Error }
        /// <summary>
        /// The json argument must not be null, because StartsWith is called on it before any other
        /// check.
        /// </summary>
        public static T ParseJson<T>(string json)
        {
            var cleaned = json;
            // A leading quote means the whole payload is a JSON string literal, for example
            // "\"{\\\"a\\\":1}\"". The first pass unwraps it to {"a":1}, so the second pass can
            // bind it to T.
            if (cleaned.StartsWith("\""))
            {
                cleaned = JsonConvert.DeserializeObject<string>(cleaned);
            }
            return JsonConvert.DeserializeObject<T>(cleaned);
        }
        public static void Log(LogType logType, string message, params object[] values)
        {
            // An unset variable returns null, which does not equal "Testing", so output goes to
            // Logger; the comparison is case-sensitive.
            if (Environment.GetEnvironmentVariable(Constants.EnvConstants.ASPNETCORE_ENVIRONMENT) == Constants.EnvConstants.TestingEnvironment)
            {
                // Only errors that carry values are formatted here; Info and DomInfo messages
                // print their raw text with any placeholders left in.
                if (logType == LogType.Error && values.Length > 0)
                    Console.WriteLine(string.Format(message, values));
                else
                    Console.WriteLine(message);
            }
            else
            {
                // An enum value outside the three members falls to default and logs nothing.
                switch (logType)
                {
                    case LogType.DomInfo:
                        Logger.LogDomInfo(message, values);
                        break;
                    case LogType.Info:
                        Logger.LogInfo(message, values);
                        break;
                    case LogType.Error:
                        Logger.LogError(message, values);
                        break;
                    default:
                        break;
                }
            }
        }
    }


    public static class Constants
    {
        public static class ApiConstants
        {
            public static readonly String[] SessionAuth_DefaultServices = { "platform", "namespace" };
            public const String Version = "10";
            public const int MaxRetry = 5;
            public const int RetryTimeOutSeconds = 30;
            public const int MaxParallelConnections = 10;

            /// <summary>
            /// 900 seconds is 15 minutes.
            /// </summary>
            public const int SessionAuth_LifeSeconds = 900; // min lifetime 900s, as per documentaton.

            //--- PowerScale API URLs
            public const string EndPoint_SessionAuth = "session/1/session";
            public const string EndPoint_PlatformLatestVersion = "platform/latest";
            /// <summary>
            /// Formatting with Version fills the slot, so string.Format(EndPoint_Quotas, Version)
            /// yields "platform/10/quota/quotas".
            /// </summary>
            public const string EndPoint_ClusterConfig = "platform/{0}/cluster/config"; // v{0} can be v1
            public const string EndPoint_Statistics = "platform/{0}/statistics/current";
            public const string EndPoint_Quotas = "platform/{0}/quota/quotas";
            public const string EndPoint_StoragePools = "platform/{0}/storagepool/storagepools";
            /// <summary>
            /// This path takes no version slot and ends with a slash, so a relative folder path can
            /// be appended directly.
            /// </summary>
            public const string EndPoint_FileSystem = "namespace/ifs/";
            public const string EndPoint_Dedupe = "platform/{0}/dedupe/dedupe-summary";
            public const string EndPoint_Snapshots = "platform/{0}/snapshot/snapshots";
            public const string EndPoint_SharesSMB = "platform/{0}/protocols/smb/shares";
            public const string EndPoint_SharesNFS = "platform/{0}/protocols/nfs/exports";

            //-- Cookie, Headers
            public const string Cookies_CsrfToken = "isicsrf";
            public const string Cookies_SessionId = "isisessid";
            public const string Headers_CsrfToken = "X-CSRF-Token";
            public const string Headers_Cookie = "Cookie";
            public const string Headers_Referer = "Referer";

            public const string Playback_PlaceHolder = "playback";
        }
        public static class EnvConstants
        {
            /// <summary>Environment settings key ASPNETCORE_ENVIRONMENT</summary>
            public const string ASPNETCORE_ENVIRONMENT = "ASPNETCORE_ENVIRONMENT";
            /// <summary>Tesing environment value debug.</summary>
            public const string TestingEnvironment = "Testing";

            /// <summary>
            /// These strings equal the member names of CollectionMethod and FolderDepthLevel, so
            /// Enum.ToString() output matches them.
            /// </summary>
            public const string RestAPI = "RestAPI";
            public const string SSH = "SSH";
            public const string Zero = "Zero";
            public const string One = "One";
            public const string Two = "Two";
            public const string Three = "Three";
            public const string Four = "Four";
            public const string SSH_NotInitialized = "SSH_NotInitialized";
            public const string SSH_Executing = "SSH_Executing";
            public const string SSH_Result = "SSH_Result";
            public const string SSH_Opening = "SSH_Opening";
            public const string SSH_Cache = "SSH_Cache";
            public const string SSH_CacheNotFind = "SSH_CacheNotFind";

            /// <summary>
            /// Keys are the SSH_ constants above. The templates use named placeholders such as
            /// {host}, so string.Format cannot fill them; the caller must substitute each name
            /// itself.
            /// </summary>
            public static readonly Dictionary<string, string> LogMappings = new Dictionary<string, string>()
            {
                {SSH_NotInitialized, "SSH session is not initialized. Call Connect() first."}, // for ExecuteCommand.
                {SSH_Executing, "Executing SSH command (attempt {attempt}) on {host}."}, // for ExecuteCommand.
                {SSH_Result,  "SSH command: {command} result: {result}."}, // for ExecuteCommand.
                {SSH_Opening, "Opening SSH session for {host}."}, // For Connect.
                {SSH_Cache, "Cache key is {key}"}, // For cache
                {SSH_CacheNotFind, "Did not find value for cached {key}"} // For cache
            };
        }
        public static class SshConstants
        {
            /// <summary>
            /// 900 seconds, the same span as SessionAuth_LifeSeconds.
            /// </summary>
            public const int DefaultSshCommandTimeoutSeconds = 900;
            public const int MaxParallelFolderSizeCommands = 5;
            public const String Command_Cluster = "isi status -q";
            public const String Command_StoragePools = "isi storagepool list --format=csv"; // this does a percentage calculations for used, not a number like REST API
            /// <summary>
            /// -mindepth 1 keeps basePath itself out of the results, and the quotes keep paths with
            /// spaces as one argument.
            /// </summary>
            public const String Command_Folders = "find \"{basePath}\" -type d -mindepth 1 -maxdepth {maxDepth}"; // maxDepth is the depth of there the those folders would be; So 1 means /ifs/data/gen1 returned, and 2 /ifs/data/gen1/Benchmarking.
            /// <summary>
            /// du -k reports kibibytes and awk turns them into bytes, so a folder shown as 4 yields
            /// 4096.
            /// </summary>
            public const String Command_FolderSize = "du -ks \"{folderPath}\" | awk '{print $1 * 1024}'";
            /// <summary>
            /// This is the same command text as Command_Cluster.
            /// </summary>
            public const String Command_Nodes = "isi status -q"; // returns number of nodes. live nodes, total nodes on the last lines.
            public const String Command_SMB = "isi smb shares list --format=csv";
            public const String Command_NFS = "isi nfs exports list --format=csv";
            public const String Command_QuotaSize = "isi quota list --path=\"{folderPath}\" --format=csv";
            public const String Command_Version = "isi version"; // APIs do not return this information in a good way.
            public const String Cluster_Name = "cluster name:";
            public const String VHS_Size = "vhs size:";
        }
    }

    // ----------- Generic ----------
    public enum FolderDepthLevel 
    { 
        /// <summary>
        /// Each value equals its depth, so (int)FolderDepthLevel.Two gives 2, a number that fits
        /// the {maxDepth} slot of Command_Folders.
        /// </summary>
        Zero = 0, 
        One = 1, 
        Two = 2, 
        Three = 3, 
        Four = 4 
    }
    public enum CollectionMethod { RestAPI = 0, SSH = 1 }
}
