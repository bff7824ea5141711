/*
 * Collects backup policy and schedule files from a server and parses them into one
 * CombinedPolicyInfo by handing a folder path to HpDpPolicy.GetPolicies. Files are reached either
 * through an SMB share, with reads wrapped in Impersonation using UserName and Password, or over
 * SFTP, where they are first downloaded into CapturePath. CaptureMode decides whether files are
 * read live, read live while a Capture_<ticks> copy is saved, or read back from PlaybackPath.
 * Error and warning counts from file access build up in NumberOfErrors and NumberOfWarnings and
 * are not reset anywhere in this class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Renci.SshNet;
using Renci.SshNet.Common;
using DataProtector.Extensions;

namespace DataProtector
{
    internal class PolicyCapture
    {
        private string ServerName {get; set;}
        private string UserName {get; set;}
        private string Password {get; set;}
        private string PrivateKey {get; set;}
        private string LogPath {get; set;}
        private FileAccessMethod LogAccessMethod {get; set;}
        private Capture CaptureMode {get; set;}
        private string CapturePath {get; set;}
        private string PlaybackPath {get; set;}
        private TimeZoneInfo ServerTimeZone {get; set;}

        /// <summary>
        /// Raised by each FileUtility error count during a share capture and by PathAccessStatus
        /// counts in UpdateAccessStatus; the private setter means the total only grows over the
        /// instance's life.
        /// </summary>
        public uint NumberOfErrors {
            get; private set;
        }

        /// <summary>
        /// Only UpdateAccessStatus adds to this, so it changes only when GetPolicyFiles runs during
        /// a share capture.
        /// </summary>
        public uint NumberOfWarnings {
            get; private set;
        }

        public PolicyCapture(string serverName, string userName, string password, string privateKey, string logPath, FileAccessMethod logAccessMethod, Capture captureMode, string playbackPath, string capturePath, TimeZoneInfo timeZone) {
            ServerName = serverName;
            UserName = userName;
            Password = password;
            PrivateKey = privateKey;
            LogPath = logPath;
            LogAccessMethod = logAccessMethod;
            CaptureMode = captureMode;
            CapturePath = capturePath;
            // A blank or "default" playback path falls back to the capture folder passed in here,
            // so playback reads where a capture writes unless the caller names another folder.
            SetPlaybackPath(playbackPath, capturePath);
            ServerTimeZone = timeZone;
        }
        
        /// <summary>
        /// None reads live; Capture reads live and also keeps a timestamped copy; any other
        /// mode reads only from PlaybackPath.
        /// </summary>
        public CombinedPolicyInfo MinePolicies() {
            CombinedPolicyInfo policies;
            HpDpPolicy policy = new HpDpPolicy(ServerTimeZone);
            if(CaptureMode == Capture.None)
            {
                // In None mode over SFTP the files are still downloaded into CapturePath, but with
                // no Capture_<ticks> subfolder, so each run replaces the same local policy
                // folders.
                if(LogAccessMethod == FileAccessMethod.SFTP)
                {
                    return policy.GetPolicies(CapturePolicyInfoWithSftp());
                }

                // Preset to null so the method returns null if the lambda never assigns it; the
                // parsed result can leave the lambda only through this captured variable.
                policies = null;
                new Impersonation(
                    UserName, Password, true,
                    () => {
                        // The share is parsed in place through the UNC path built from ServerName
                        // and LogPath; nothing is copied locally in this mode.
                        policies = policy.GetPolicies(FileUtility.GetUNCPath(ServerName, LogPath));
                    } );
                return policies;
            }
            // Both capture helpers return the folder they have just written, so in Capture mode
            // the policies are parsed from the saved copy rather than straight from the server.
            if(CaptureMode == Capture.Capture)
            {
                if(LogAccessMethod == FileAccessMethod.SFTP)
                {
                    return policy.GetPolicies(CapturePolicyInfoWithSftp());
                }
                else
                {
                    return policy.GetPolicies(CapturePolicyInfo());
                }
            }
            // Any mode other than None and Capture reads the folder chosen by SetPlaybackPath and
            // does not contact the server.
            return policy.GetPolicies(PlaybackPath);
        }

        /// <summary>
        /// Returns true only when policy data is reachable. errorMessage stays null on success and
        /// is set for a blank user, failed share access or any exception. Over SFTP a false result
        /// can come with a null errorMessage when no downloaded folder name matches
        /// HpDpPluginConfig.PolicyDirectories.
        /// </summary>
        public bool TestConnection(out string errorMessage)
        {
            string errorMessageImpersonated;
            bool validConnection = false;
            PathAccessStatus fsAccessStatus = null, nonFSAccessStatus = null;
            string basePath = FileUtility.GetUNCPath(ServerName, LogPath);
            errorMessage = null;
            // The blank-user check applies to both access methods, so an SFTP setup with only a
            // key file still needs UserName.
            if(string.IsNullOrWhiteSpace(this.UserName))
            {
                errorMessage = "hpdp: No policy user specified. Skipped policy test connection.";
                Logger.LogDomInfo(errorMessage);
                return validConnection;
            }

            Logger.LogInfo("hpdp: Testing policy connection");

            try
            {
                if(LogAccessMethod == FileAccessMethod.SFTP)
                {
                    // Testing over SFTP performs a full download through
                    // CapturePolicyInfoWithSftp. That download deletes and rewrites local policy
                    // folders and, in Capture mode, creates a new Capture_<ticks> folder; only the
                    // resulting folder names are then checked.
                    var policyFolders = Directory.EnumerateDirectories(CapturePolicyInfoWithSftp(), "*", SearchOption.TopDirectoryOnly).Select(dir => Path.GetFileName(dir)).ToList();
                    foreach(var directory in policyFolders)
                    {
                        // The connection counts as valid as soon as one downloaded folder name
                        // equals a configured policy directory, compared case-insensitively; the
                        // remaining folders are not checked after the break.
                        bool isValidPolicyDirectory = HpDpPluginConfig.PolicyDirectories.Any(policyDir => policyDir.Equals(directory, System.StringComparison.InvariantCultureIgnoreCase));
                        if(isValidPolicyDirectory)
                        {
                            validConnection = true;
                            break;
                        }
                    }
                }
                else
                {
                    errorMessageImpersonated = "";
                    new Impersonation(
                        UserName, Password, true,
                        () => {
                            PolicyFileSet[] files = FileUtility.GetPolicyFilesOrDirectories(basePath, HpDpPluginConfig.FileSystemPolicyDirectory, HpDpPluginConfig.FileSystemScheduleDirectory, false, out fsAccessStatus);
                            FileUtility.GetPolicyFilesOrDirectories(basePath, HpDpPluginConfig.OthersPolicyDirectory, HpDpPluginConfig.OthersScheduleDirectory, true, out nonFSAccessStatus);
                            // Starts true and is turned false by a null or failed status from
                            // either lookup, so both the file-system and the other directories
                            // must be reachable for the test to pass.
                            validConnection = true;
                            if(fsAccessStatus == null || fsAccessStatus.Status == false)
                            {
                                Logger.LogDomError("Issue found while accessing policy share.{0}{1}{0}{2}",
                                                    System.Environment.NewLine, $"policy path:'{basePath}\\{HpDpPluginConfig.FileSystemPolicyDirectory}'",$"schedule path:'{basePath}\\{HpDpPluginConfig.FileSystemScheduleDirectory}'");
                                validConnection = false;
                            }
                            if(nonFSAccessStatus == null || nonFSAccessStatus.Status == false)
                            {
                                Logger.LogDomError("Issue found while accessing policy share.{0}{1}{0}{2}",
                                                    System.Environment.NewLine, $"policy path:'{basePath}\\{HpDpPluginConfig.OthersPolicyDirectory}'",$"schedule path:'{basePath}\\{HpDpPluginConfig.OthersScheduleDirectory}'");
                                validConnection = false;
                            }
                            if(!validConnection)
                            {
                                errorMessageImpersonated = $"hpdp: No access to policy share on server:'{ServerName}' to share path:'{LogPath}'. Please verify setting and review log for detail.";
                            }
                        } );
                        // The message is carried out through errorMessageImpersonated because a
                        // lambda cannot capture an out parameter.
                        if(!string.IsNullOrEmpty(errorMessageImpersonated))
                        {
                            errorMessage = errorMessageImpersonated;
                        }
                }
            }
            catch(System.Exception ex)
            {
                // Any exception is logged and reported through errorMessage, and the method then
                // returns the current value of validConnection. This also covers an SSH.NET
                // connection or login failure.
                Logger.LogDomError(ex.Message);
                errorMessage = $"Error found while accessing policy data:'{ex.Message}'";
            }
            return validConnection;
        }

        /// <summary>
        /// The comparison ignores case, so both "" and "Default" select defaultCapturePath; any
        /// other non-blank value is used exactly as given.
        /// </summary>
        private void SetPlaybackPath(string PlaybackPathFromUI, string defaultCapturePath)
        {
            if(string.IsNullOrWhiteSpace(PlaybackPathFromUI))
            {
                PlaybackPath = defaultCapturePath;
                return;
            }
            if(string.Compare(PlaybackPathFromUI, "default", true) == 0)
            {
                PlaybackPath = defaultCapturePath;
                return;
            }
            PlaybackPath = PlaybackPathFromUI;
        }

        /// <summary>
        /// Copies every policy and schedule pair found on the share into a new
        /// Capture_&lt;ticks&gt; folder under CapturePath and returns that folder. Each file keeps
        /// its path relative to PathPrefix. Reads run inside Impersonation blocks, but directory
        /// creation and writes run outside them. Each FileUtility error count is added to
        /// NumberOfErrors, and the copy carries on after an error.
        /// </summary>
        private string CapturePolicyInfo()
        {
            uint numbeOfErrors;
            string basePath = FileUtility.GetUNCPath(ServerName, LogPath);
            string outputBasePath;
            // Starts empty rather than null, so the loop below simply does nothing if the lambda
            // never assigns the array.
            PolicyFileSet[] policyFileSetList = new PolicyFileSet[0];
            new Impersonation(
                UserName, Password, true,
                () => {
                    policyFileSetList = GetPolicyFiles(basePath);
                } );

            // DateTime.Now.Ticks gives each run its own folder, e.g. ticks 638000000000000000 give
            // Capture_638000000000000000. The path is returned even when no set was saved, in
            // which case nothing has created it.
            outputBasePath = Path.Combine(CapturePath, $"Capture_{System.DateTime.Now.Ticks.ToString()}");
            foreach(PolicyFileSet set in policyFileSetList)
            {
                if(set != null)
                {
                    string policyContent = null, scheduleContent = null;
                    // PathPrefix locates the source on the share; only the relative PolicyFilePath
                    // and ScheduleFilePath are reused for the output, so the copy mirrors the
                    // share's layout below the prefix.
                    string policyFilePath = Path.Combine(set.PathPrefix, set.PolicyFilePath);
                    string scheduleFilePath = Path.Combine(set.PathPrefix, set.ScheduleFilePath);
                    new Impersonation(
                        UserName, Password, true,
                        () => {
                            // numbeOfErrors is reused by every FileUtility call, so each count is
                            // added to NumberOfErrors right after the call that produced it.
                            policyContent = FileUtility.ReadFile(policyFilePath, out numbeOfErrors);
                            NumberOfErrors += numbeOfErrors;
                            scheduleContent = FileUtility.ReadFile(scheduleFilePath, out numbeOfErrors);
                            NumberOfErrors += numbeOfErrors;
                        } );
                    policyFilePath = Path.Combine(outputBasePath, set.PolicyFilePath);
                    scheduleFilePath = Path.Combine(outputBasePath, set.ScheduleFilePath);
                    
                    // The parent directory is created before each save because the relative file
                    // paths can contain subfolders.
                    FileUtility.CreateDirectoryForFile(policyFilePath, out numbeOfErrors);
                    NumberOfErrors += numbeOfErrors;
                    FileUtility.SaveToFile(policyFilePath, policyContent, out numbeOfErrors);
                    NumberOfErrors += numbeOfErrors;
                    FileUtility.CreateDirectoryForFile(scheduleFilePath, out numbeOfErrors);
                    NumberOfErrors += numbeOfErrors;
                    FileUtility.SaveToFile(scheduleFilePath, scheduleContent, out numbeOfErrors);
                    NumberOfErrors += numbeOfErrors;
                }
            }
            return  outputBasePath;
        }

        /// <summary>
        /// Answers keyboard-interactive SFTP prompts: any prompt whose text contains "Password:",
        /// in any letter case, receives Password, and other prompts get no response. A null event,
        /// prompt list, prompt or request text is logged at debug level and skipped, so one bad
        /// prompt does not stop the rest.
        /// </summary>
        private void HandleKeyEvent(object sender, AuthenticationPromptEventArgs e)
        {
            if(e == null || e.Prompts == null)
            {
                Logger.LogDebug("Event object or its 'Prompts' property is null in HandleKeyEvent event handler");
                return;
            }
            foreach (AuthenticationPrompt prompt in e.Prompts)
            {
                if(prompt == null)
                {
                    Logger.LogDebug("AuthenticationPrompt object is null in HandleKeyEvent event handler");
                    continue;
                }
                if(prompt.Request == null)
                {
                    Logger.LogDebug("AuthenticationPrompt.Request is null in HandleKeyEvent event handler");
                    continue;
                }
                if(prompt.Request.IndexOf("Password:", System.StringComparison.InvariantCultureIgnoreCase) != -1)
                {
                    Logger.LogDebug("Sending password in HandleKeyEvent event handler");
                    prompt.Response = Password;
                }
            }
        }

        /// <summary>
        /// Downloads each configured policy directory found under LogPath on the SFTP server into a
        /// local folder and returns that folder with a trailing backslash. For each directory, its
        /// regular files and the files of its direct subfolders are fetched; deeper levels are not.
        /// </summary>
        private string CapturePolicyInfoWithSftp()
        {
            // Example: LogPath "data\\logs" becomes "data/logs/" and CapturePath "C:/cap" becomes
            // "C:\\cap\\". The trailing separators matter because every later path is built by
            // plain string concatenation.
            string remotePath = this.LogPath.Replace("\\", "/");
            if(!remotePath.EndsWith("/")) { remotePath += "/"; }
            string localPath = this.CapturePath.Replace("/", "\\");
            if(!localPath.EndsWith("\\")) { localPath += "\\";}
            if(this.CaptureMode == Capture.Capture)
            {
                // Only Capture mode gets a fresh Capture_<ticks>\\ subfolder; in other modes files
                // land directly in CapturePath.
                localPath += string.Format("Capture_{0}\\", System.DateTime.Now.Ticks.ToString());
            }

            List<AuthenticationMethod> authMethods = new List<Renci.SshNet.AuthenticationMethod>();
            // A non-empty PrivateKey is passed to SSH.NET's PrivateKeyFile as a key file path, and
            // key authentication is then the only method offered, so Password is not used.
            if(!string.IsNullOrEmpty(this.PrivateKey))
            {
                var keyFile = new PrivateKeyFile(this.PrivateKey);
                var keyFiles = new[] { keyFile };
                var keyAuthMethod = new PrivateKeyAuthenticationMethod(UserName, keyFiles);
                authMethods.Add(keyAuthMethod);
            }
            else
            {
                // Without a key, password and keyboard-interactive methods are both offered;
                // HandleKeyEvent supplies the same Password to servers that only accept the
                // interactive method.
                var authMethodPassword = new PasswordAuthenticationMethod(UserName, Password);
                var authMethodKeyboard = new KeyboardInteractiveAuthenticationMethod(UserName);
                authMethodKeyboard.AuthenticationPrompt += HandleKeyEvent;
                authMethods.Add(authMethodPassword);
                authMethods.Add(authMethodKeyboard);
            }


            var conInfo = new ConnectionInfo(ServerName, UserName, authMethods.ToArray());
            using (var client = new SftpClientSurrogate(conInfo))
            {
                client.Connect();
                // Only subfolders whose names do not start with a dot are kept, keyed by
                // lower-cased name, which makes the lookup below case-insensitive. ToDictionary
                // throws an ArgumentException if two folders differ only by case.
                Dictionary<string, Renci.SshNet.Sftp.SftpFile> files = client.ListDirectory(remotePath).Where(sf => sf.IsDirectory && !sf.Name.StartsWith(".")).ToDictionary(sf => sf.Name.ToLower());

                foreach (string s in HpDpPluginConfig.PolicyDirectories)
                {
                    string path = localPath + s + "\\";
                    // The local copy is deleted before the remote lookup, so a directory missing
                    // on the server also disappears locally. Because the folder is new,
                    // File.OpenWrite, which does not truncate, always writes into new files here.
                    if (Directory.Exists(path))
                    {
                        Directory.Delete(path, true);
                    }
                    Renci.SshNet.Sftp.SftpFile lowerCase;
                    if (!files.TryGetValue(s.ToLower(), out lowerCase))
                        continue;
                    Directory.CreateDirectory(path);

                    string curpath = lowerCase.FullName;
                    // The trailing slash is needed because child folder paths are built by
                    // appending item.Name.
                    if(!curpath.EndsWith("/")) { curpath += "/";}
                    foreach (var item in client.ListDirectory(curpath))
                    {
                        if(item.IsRegularFile)
                        {
                            string filePath = item.FullName;
                            using (Stream fileStream = File.OpenWrite(path + item.Name))
                            {
                                client.DownloadFile(filePath, fileStream);
                                fileStream.Close();
                            }
                        }
                        else if (item.IsDirectory && !item.Name.StartsWith("."))
                        {
                            // Inside a subfolder only regular files are downloaded; folders found
                            // there are not descended into.
                            string curFolderRemotePath = curpath + item.Name + "/";
                            string curFolderLocalPath = path + item.Name + "\\";
                            Directory.CreateDirectory(curFolderLocalPath);
                            foreach (var fsItem in client.ListDirectory(curFolderRemotePath))
                            {
                                if(fsItem.IsRegularFile)
                                {
                                    string filePath = fsItem.FullName;
                                    using (Stream fileStream = File.OpenWrite(curFolderLocalPath + fsItem.Name))
                                    {
                                        client.DownloadFile(filePath, fileStream);
                                        fileStream.Close();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return localPath;
        }

        /// <summary>
        /// A null status adds nothing; otherwise both of its counts are added to the running
        /// totals.
        /// </summary>
        private void UpdateAccessStatus(PathAccessStatus accessStatus)
        {
            if(accessStatus == null) { return; }
            NumberOfErrors += accessStatus.NumberOfErrors;
            NumberOfWarnings += accessStatus.NumberOfWarnings;
        }

        /// <summary>
        /// Builds the list of policy and schedule pairs. Direct file-system pairs come first. Then
        /// each entry found under the Other directories, looked up with the flag set to true, has
        /// its PolicyFilePath and ScheduleFilePath passed as the directory arguments of a further
        /// lookup. Only the results of those further lookups are added, not the Other entries
        /// themselves.
        /// </summary>
        private PolicyFileSet[] GetPolicyFiles(string logPath)
        {
            List<PolicyFileSet> selectedPolicyFiles = new List<PolicyFileSet>();
            PathAccessStatus accessStatus;
            selectedPolicyFiles.AddRange(FileUtility.GetPolicyFilesOrDirectories(logPath, HpDpPluginConfig.FileSystemPolicyDirectory, HpDpPluginConfig.FileSystemScheduleDirectory, false, out accessStatus));
            // accessStatus is overwritten by every lookup, so its counts are recorded right after
            // each call.
            UpdateAccessStatus(accessStatus);
            PolicyFileSet[] setList = FileUtility.GetPolicyFilesOrDirectories(logPath, HpDpPluginConfig.OthersPolicyDirectory, HpDpPluginConfig.OthersScheduleDirectory, true, out accessStatus);
            UpdateAccessStatus(accessStatus);
            foreach(PolicyFileSet set in setList)
            {
                if(set != null)
                {
                    selectedPolicyFiles.AddRange(FileUtility.GetPolicyFilesOrDirectories(logPath, set.PolicyFilePath, set.ScheduleFilePath, false, out accessStatus));
                    UpdateAccessStatus(accessStatus);
                }
            }
            return selectedPolicyFiles.ToArray();
        }
    }
}
