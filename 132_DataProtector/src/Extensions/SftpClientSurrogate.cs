using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Renci.SshNet;
using Renci.SshNet.Sftp;
using Renci.SshNet.Common;
using Selrifen.ManagedAPI;

namespace DataProtector.Extensions
{
    /// <summary>
    /// Wraps an SftpClient, logs each operation and turns SSH.NET path and permission errors into
    /// exceptions whose message names the remote path.
    /// </summary>
    public class SftpClientSurrogate : IDisposable
    {
        /// <summary>
        /// Get the set SFTP Client
        /// </summary>
        public SftpClient Client { get; private set; }

        /// <summary>
        /// Defualt constructor
        /// </summary>
        private SftpClientSurrogate()
        {
            Client = null;
            IsDisposed = false;
        }

        /// <summary>
        /// Overload constructor taking a connection info for creating the client
        /// </summary>
        /// <param name="connectionInfo">Object created by ConnectionInfoFactor or other factor</param>
        public SftpClientSurrogate(ConnectionInfo connectionInfo) : this()
        {
            this.Client = new SftpClient(connectionInfo);
        }

        /// <summary>
        /// Clean-up
        /// </summary>
        ~SftpClientSurrogate()
        {
            // finalizer calls Dispose(false)
            Dispose(false);
        }

        #region IDisposable Support   

        /// <summary>
        /// Returns whether this object is disposed or not
        /// </summary>
        public bool IsDisposed { get; private set; } = false;

        /// <summary>
        /// Implementing IDispose's Dispose method.
        /// </summary>
        public void Dispose()
        {
            // GC.SuppressFinalize is not called, so the finalizer still runs later; the IsDisposed
            // flag makes that second call do nothing.
            Dispose(true);
        }



        /// <summary>
        /// Discard of any objects.
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // blocking to make sure we are not piping into
            // a process that is being finished
            if (!IsDisposed)
            {
                // IsDisposed is tested again inside the lock, so when two callers race only one of
                // them disposes the client.
                bool toBeDisposed = false;
                lock (this)
                {
                    toBeDisposed = !IsDisposed;

                    // indicated this object is disposed
                    IsDisposed = true;
                }

                if (toBeDisposed)
                {
                    // DisposeObject's result replaces Client, so afterwards Client must not be
                    // used as if it were connected.
                    this.Client = this.Client.DisposeObject();
                }
            }
        }

        #endregion

        /// <summary>
        /// Connect to a SFTP service
        /// </summary>
        public void Connect()
        {
            // Connect is called through the BaseClient reference.
            BaseClient baseClient = Client;
            baseClient.Connect();
        }

        /// <summary>
        /// Any failure is rethrown as a plain Exception that keeps the original as InnerException;
        /// callers cannot catch the SSH.NET types directly.
        /// </summary>
        public IEnumerable<SftpFile> ListDirectory(string path, Action<int> listCallback = null)
        {
            try
            {
                IEnumerable<SftpFile> directoryContents = null;
                Selrifen.ManagedAPI.Logger.LogInfo("SFTP Listing folder: {0}", path);
                directoryContents = Client.ListDirectory(path, listCallback).Cast<SftpFile>();
                return directoryContents;
            }
            catch (SftpPathNotFoundException ex)
            {
                throw new Exception(String.Format("Specified folder not found on remote system, folder name: {0}", path), ex);
            }
            catch (SftpPermissionDeniedException permEx)
            {
                throw new Exception(String.Format("Do not have permission to open folder on remote system, folder name: {0}", path), permEx);
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Cannot open folder on remote system, folder name: {0}", path), ex);
            }
        }

        /// <summary>
        /// Download a file on remote SFTP site to a local stream
        /// </summary>
        /// <param name="path">The path to a file on the remote system to download</param>
        /// <param name="output">A local output stream to write the file data to</param>
        /// <param name="downloadCallback"></param>
        public void DownloadFile(string path, Stream output, Action<ulong> downloadCallback = null)
        {
            try
            {
                Selrifen.ManagedAPI.Logger.LogInfo("SFTP Downloading file: {0}", path);
                Client.DownloadFile(path, output, downloadCallback);
            }
            catch (SftpPathNotFoundException ex)
            {
                throw new Exception(String.Format("Specified file not found on remote system, file name: {0}", path), ex);
            }
            catch (SftpPermissionDeniedException permEx)
            {
                throw new Exception(String.Format("Do not have permission to open file on remote system, file name: {0}", path), permEx);
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Cannot open file on remote system, folder name: {0}", path), ex);
            }
        }
    }
}
