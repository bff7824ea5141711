/*
 * Reads job log files from a remote folder over SMB. GetInstance returns null when the caller opts
 * out of XML log reading. Otherwise it builds an instance whose constructor splits a UNC log path
 * into server and path, then connects with the given credentials; setup failures surface as
 * exceptions. ReadLog reduces a requested name to its bare file name, joins it to the connected
 * path and returns the whole file as text, or null on any failure. Dispose drops the connection,
 * after which ReadLog returns null.
 */
namespace BackupExec
{
    using Selrifen.ManagedAPI;
    using System;
    using System.IO;
    using System.Text;

    internal class BexLogAccesser : IDisposable
    {
        private FileSystem fileSystem;

        private string Server { get; set; }
        private string UserName { get; set; }
        private string Password { get; set; }
        private string LogPath { get; set; }

        // Let caller decide whether to use xmllog reading or not
        public static BexLogAccesser GetInstance(string server, string logPath, string userName, string password,
            bool ignoreXmlLogFiles)
        {
            // Callers must handle a null accessor as meaning log reading is turned off.
            if (ignoreXmlLogFiles) return null;
            try
            {
                return new BexLogAccesser(server, logPath, userName, password);
            }
            catch (Exception e)
            {
                Logger.LogError("Error connecting to log share. Message: {0}", e.Message);
                throw;
            }
        }

        private BexLogAccesser(string server, string logPath, string userName, string password)
        {
            // A user name is required, but the password may be empty.
            if (String.IsNullOrEmpty(logPath)) throw new ApplicationException("Unexcepted empty log share");
            if (String.IsNullOrEmpty(userName)) throw new ApplicationException("Please specify user name for log share access");

            #region assign and convert values
            Server = server;
            LogPath = logPath;
            UserName = userName;
            Password = password;

            // For a UNC path, the server from the path replaces the server argument, and LogPath
            // becomes the share-relative part.
            if (IsLogPathUnc()) UpdatePropertiesBasedOnUncPath();

            // This check runs after UNC parsing, so a UNC path can supply the server when none was
            // passed in.
            if (String.IsNullOrEmpty(Server)) throw new ApplicationException("Unexcepted empty server name");
            #endregion

            // Connect to remote log folder
            fileSystem = new FileSystem(FileSystemType.SMB, FileSystemMethod.ManagedCode);

            try
            {
                fileSystem.Connect(Server, LogPath, UserName, Password);
            }
            catch (RemoteFileException e)
            {
                Logger.LogError("Error while connecting to {0} on {1} using {2} as logon with message: {3}", LogPath, Server, UserName, e.Message);
                // The logon name and the underlying message go only to the log; the thrown
                // exception names just the log path.
                throw new RemoteFileException(string.Format("Error occurred accessing log file path at {0}. Check debug log for details.", LogPath));
            }
        }

        public String ReadLog(String fileName)
        {
            String fullPath = GetFilePath(fileName);
            try
            {
                #region open job log and read text
                // GetFilePath has already logged why the name was rejected.
                if (String.IsNullOrEmpty(fullPath)) return null;

                String text = null;
                var fsEntry = fileSystem.Open(fullPath);

                // A missing Stat means the entry could not be read, such as when the file does not
                // exist, so it is treated as unavailable.
                if (!fsEntry.Stat.HasValue)
                {
                    Logger.LogDomWarn("BackupExec: cannot access a job log file '{0}'", fullPath);
                    return null;
                }

                Logger.LogDebug("BackupExec: opened job log '{0}'", fullPath);

                using (var istream = fsEntry.Open())
                using (var ms = new System.IO.MemoryStream())
                {
                    // The whole remote file is buffered in memory before decoding; StreamReader
                    // then detects a byte-order mark and otherwise reads UTF-8.
                    istream.CopyTo(ms);
                    ms.Position = 0;
                    using (var reader = new StreamReader(ms))
                    {
                        text = reader.ReadToEnd();
                    }

                }
                return text;
                #endregion
            }
            catch (Exception)
            {
                // Every failure, including use after Dispose, ends as null, so callers cannot tell
                // a missing file from a read error.
                Logger.LogDomWarn("BackupExec: failed to open a job log file '{0}'", fullPath);
                return null;
            }
        }

        private Boolean IsLogPathUnc()
        {
            return LogPath.Trim().StartsWith(@"\\");
        }

        /// <summary>
        /// Trace: "\\srv\share\dir" gives IndexOf('\\', 2) = 5, so Server = "srv" and LogPath =
        /// "share\dir". With "\\\share" the index is 2, so a missing server is logged. With "\\srv"
        /// the index is -1, so a missing share is logged. In both failure cases Server and LogPath
        /// stay unchanged.
        /// </summary>
        private void UpdatePropertiesBasedOnUncPath()
        {
            // sample path \\<server>\<logpath>\....
            // input --- \\bex-server.example\C$\Backup Exec14\2014-08-10_13-22-12-AM_1\
            // output --- Server\bex-server.example
            // output --- Logpath\C$\Backup Exec14\2014-08-10_13-22-12-AM_1
            var sb = new StringBuilder(LogPath.Trim());

            // account for \\SERVERNAME
            var startServerName = 2;
            // find first remaining slash
            var endServerName = sb.ToString().IndexOf('\\', startServerName);
            // abort if we don't have SERVERNAME
            if (endServerName <= 2)
            {
                Logger.LogError("Missing " + ((endServerName == 2) ? "server name" : "share name") + " from UNC path: '{0}'", LogPath);
                return;
            }

            // grab SERVERNAME
            Server = LogPath.Substring(2, endServerName - startServerName);

            // have we converted everything?
            if (endServerName == sb.Length)
            {
                Logger.LogWarn("Missing share name from UNC path: '{0}'", LogPath);
                LogPath = String.Empty;
                return;
            }
            // use remaining path
            LogPath = sb.ToString().Substring(endServerName + 1);
        }

        /// <summary>
        /// Any directory part of the name is dropped, so "C:\logs\job.xml" resolves to job.xml
        /// under LogPath. A name ending in a separator has no file name and is rejected.
        /// </summary>
        private String GetFilePath(String fn)
        {
            #region get path to job log, append log file path

            if (String.IsNullOrEmpty(fn))
            {
                Logger.LogDomWarn("BackupExec: a job log file name is empty");
                return null;
            }

            var pn = Path.GetFileName(fn);
            if (String.IsNullOrEmpty(pn))
            {
                Logger.LogInfo("BackupExec: not a valid job log file name '{0}'", fn);
                return null;
            }

            return Path.Combine(LogPath, pn);

            #endregion
        }


        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// fileSystem is set to null after disposal, so repeated Dispose calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (fileSystem != null)
            {
                fileSystem.Dispose();
                fileSystem = null;
            }
        }
        #endregion
    }
}
