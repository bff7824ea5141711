using System;
using System.Runtime.InteropServices;
using System.IO;
using Selrifen.ManagedAPI;
using Renci.SshNet;
using System.Data.SQLite;

namespace Selrifen.ManagedAPI
{
    /// <summary>
    /// One file or path on some file system; Stat is null when its attributes cannot be read.
    /// </summary>
    public abstract class FsEntry
    {
        public abstract STAT? Stat { get; }
        public abstract Stream Open();
    }

    /// <summary>
    /// Picks the handler for a file system type and passes calls on to it; disposing it disposes
    /// the handler.
    /// </summary>
    public class FileSystem : IDisposable
    {
        private IFileSystemHandler _fsHandler = null;
        public FileSystemType FsType => _fsHandler.FsType;

        public FileSystemMethod FsMethod => _fsHandler.FsMethod;

        /// <summary>
        /// Setup a file system to use for accessing a remote file system. 
        /// The FileSystem object uses an unmanged code to access the actual library that
        /// interfaces to the system. 
        /// </summary>
        /// <param name="fs">The type of remote file system to use</param>
        public FileSystem(FileSystemType fs, FileSystemMethod method = FileSystemMethod.TypeDefaultCode)
        {
            switch (fs)
            {
                // Only SFTP has a managed handler; it is used only when ManagedCode is asked for,
                // and every other method uses the native library.
                case FileSystemType.SFTP:
                    if(method == FileSystemMethod.ManagedCode)
                    {
                        _fsHandler = new FileSystemSFTP();
                    }
                    else
                    {
                        _fsHandler = new FileSystemUnmanaged(fs);
                    }
                    break;

                case FileSystemType.Local:
                case FileSystemType.SMB:
                case FileSystemType.Telnet:
                    _fsHandler = new FileSystemUnmanaged(fs);
                    break;

                default:
                    // Any type outside the cases above is refused here, so _fsHandler is never
                    // null after construction.
                    throw new Exception(String.Format("Invalid and unknown file system type {0}.", fs.ToString()));
            }
        }

        /// <summary>
        /// The finalizer disposes the handler, which lets a forgotten FileSystem still free native
        /// handles.
        /// </summary>
        ~FileSystem()
        {
            Dispose();
        }

        /// <summary>
        /// Connectives to the remote system if required and prepares to get file info.
        /// This doesn't actually open a file other than might be required to connect to 
        /// the remote (SMB requires I think that we open a file for this)
        /// </summary>
        /// <param name="serverName"></param> The remote server name to connect to
        /// <param name="path"></param> The remote path to connect to
        /// <param name="userName"></param> A username to connect to the remote with
        /// <param name="password"></param> A password to connect with
        /// <returns></returns> A FSEntry or null if it failed to connect.
        public FsEntry Connect(string serverName, string path, string userName, string password)
        {
            if (_fsHandler == null)
            {
                throw new RemoteFileException("File system not open.");
            }

            return _fsHandler.Connect(serverName, path, userName, password);
        }

        /// <summary>
        /// Open a file by path on the file system
        /// </summary>
        /// <param name="path">The path to a file</param>
        /// <returns></returns>
        public FsEntry Open(string path)
        {
            if (_fsHandler == null)
            {
                throw new RemoteFileException("File system not open.");
            }

            return _fsHandler.Open(path);
        }

        public void Dispose()
        {
            if (_fsHandler != null)
            {
                _fsHandler.Dispose();
            }
        }
    }

    /// <summary>
    /// Shares its SftpClient with the handler that made it, so disposing the handler makes this
    /// entry unusable.
    /// </summary>
    class FsEntrySFTP : FsEntry
    {
        SftpClient _sftp;
        private string _path;

        public FsEntrySFTP(SftpClient sftp, string path)
        {
            _sftp = sftp;
            _path = path;
        }

        /// <summary>
        /// Connects on first use and again after a drop, so Stat and Open can be the first calls
        /// made.
        /// </summary>
        private SftpClient getSftpClient()
        {
            if(!_sftp.IsConnected)
                _sftp.Connect();
            return _sftp;
        }

        public override STAT? Stat
        {
            get
            {
                STAT? stat = null;
                var attr = getSftpClient().GetAttributes(_path);
                if (attr != null)
                {
                    stat = new STAT
                    {
                        FileSize = attr.Size,
                        LastAccessTime = attr.LastAccessTime,
                        LastWriteTime = attr.LastWriteTime
                    };
                }
                return stat;
            }
        }

        public override Stream Open() {
            // The stream belongs to the caller, who must dispose it.
            var strm = getSftpClient().OpenRead(_path);
            Logger.LogDebug("Open SFTP stream to host {0} as {1} on file {2}.",
                _sftp.ConnectionInfo.Host, _sftp.ConnectionInfo.Username, _path);
            Logger.LogDebug("   ClientEncryption: {0}", _sftp.ConnectionInfo.CurrentClientEncryption);
            Logger.LogDebug("   ServerEncryption: {0}", _sftp.ConnectionInfo.CurrentServerEncryption);
            Logger.LogDebug("   ClientCompressionAlgorithm: {0}", _sftp.ConnectionInfo.CurrentClientCompressionAlgorithm);
            Logger.LogDebug("   ServerCompressionAlgorithm: {0}", _sftp.ConnectionInfo.CurrentServerCompressionAlgorithm);
            Logger.LogDebug("   ClientHmacAlgorithm: {0}", _sftp.ConnectionInfo.CurrentClientHmacAlgorithm);
            Logger.LogDebug("   ServerHmacAlgorithm: {0}", _sftp.ConnectionInfo.CurrentServerHmacAlgorithm);
            Logger.LogDebug("   HostKeyAlgorithm: {0}", _sftp.ConnectionInfo.CurrentHostKeyAlgorithm);
            Logger.LogDebug("   KeyExchangeAlgorithm: {0}", _sftp.ConnectionInfo.CurrentKeyExchangeAlgorithm);
            return strm;
          }

    }


    /// <summary>
    /// Managed SFTP handler built on SSH.NET, using password sign-in only.
    /// </summary>
    class FileSystemSFTP : IFileSystemHandler, IDisposable
    {
        SftpClient _sftp = null;

        public FileSystemSFTP()
        {
        }

        public FileSystemType FsType => FileSystemType.SFTP;
        public FileSystemMethod FsMethod => FileSystemMethod.ManagedCode;

        /// <summary>
        /// Each Connect makes a new client and replaces the field, so entries from an earlier
        /// Connect keep the old client.
        /// </summary>
        public FsEntry Connect(string serverName, string path, string userName, string password)
        {
            var connInfo = new PasswordConnectionInfo(serverName, userName, password);
            _sftp = new SftpClient(connInfo);
            return new FsEntrySFTP(_sftp, path);
        }
        
        /// <summary>
        /// Reuses the client from the last Connect, so one login serves many paths.
        /// </summary>
        public FsEntry Open(string path)
        {
            if(_sftp == null)
            {
                throw new RemoteFileException("File system not connected with previous call to connect.");
            }
            return new FsEntrySFTP(_sftp, path);
        }

        public void Dispose()
        {
            // Checked once without the lock to skip locking in the usual case, and again inside it
            // so two threads cannot both dispose the client.
            if (_sftp != null)
                lock (this)
                {
                    if (_sftp != null)
                    {
                        _sftp.Dispose();
                        _sftp = null;
                    }
                }
        }
    }

    /// <summary>
    /// Read-only stream over a native input stream handle; it releases the handle when disposed.
    /// </summary>
    class FsStreamUnmanaged : Stream
    {
        private IntPtr streamHandle;
        private FileSystemUnmanaged.STAT fileStats;
        internal FsStreamUnmanaged(IntPtr handle, FileSystemUnmanaged.STAT stats)
        {
            streamHandle = handle;
            fileStats = stats;

            // A zero handle means the native library failed to open the stream, so the object is
            // never made with no handle.
            if (streamHandle == IntPtr.Zero)
            {
                throw new RemoteFileException("Failed to create open input stream. Check debug log for details.");
            }
        }

        public override bool CanRead
        {
            get
            {
                return true;
            }
        }

        public override bool CanSeek
        {
            get
            {
                return true;
            }
        }

        public override bool CanWrite
        {
            get
            {
                return false;
            }
        }

        public override bool CanTimeout
        {
            get
            {
                return false;
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        unsafe public override int Read(byte[] buffer, int offset, int count)
        {
            // Returns early on zero, so a zero count never reaches the native read.
            if (count == 0)
            {
                return 0;
            }

            // The buffer is pinned so the native code can write into it while the call runs;
            // offset is added to the pinned pointer.
            fixed (byte* b = buffer)
            {
                return FileSystemUnmanaged.ManagedFsInputStreamRead(streamHandle, new IntPtr(b + offset), count);
            }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            // The bool the native seek returns is ignored; the result is the position read back by
            // Tell.
            FileSystemUnmanaged.ManagedFsInputStreamSeek(streamHandle, offset, origin);
            return FileSystemUnmanaged.ManagedFsInputStreamTell(streamHandle);
        }

        public override long Position
        {
            get
            {
                return FileSystemUnmanaged.ManagedFsInputStreamTell(streamHandle);
            }
            set
            {
                Seek(value, SeekOrigin.Begin);
            }
        }

        public override long Length
        {
            get
            {
                // The length comes from the stats taken when the stream was opened and is not read
                // again.
                return fileStats.st_size;
            }
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Flush()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The native handle is released whatever the disposing flag, so a finalizer on the base
        /// stream also frees it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (streamHandle != IntPtr.Zero)
                lock (this)
                {
                    if (streamHandle != IntPtr.Zero)
                    {
                        FileSystemUnmanaged.ManagedFsRelease(streamHandle);
                        streamHandle = IntPtr.Zero;
                    }
                }
        }
    }

    /// <summary>
    /// Thrown when a remote file error is encountered
    /// </summary>
    public class RemoteFileException : Exception
    {
        public RemoteFileException() : base() { }
        public RemoteFileException(string message) : base(message) { }
    }

    /// <summary>
    /// Handler that calls the native library for Local, SMB, Telnet and SFTP access.
    /// </summary>
    class FileSystemUnmanaged : IFileSystemHandler, IDisposable
    {
        public FileSystemType FsType { get; private set; }
        public FileSystemMethod FsMethod => FileSystemMethod.UnmanagedCode;

        private IntPtr _fsHandle = IntPtr.Zero;

        /// <summary>
        /// Setup a file system to use for accessing a remote file system. 
        /// The FileSystem object uses an unmanged code to access the actual library that
        /// interfaces to the system. 
        /// </summary>
        /// <param name="fs">The type of remote file system to use</param>
        public FileSystemUnmanaged(FileSystemType fs)
        {
            FsType = fs;
            // The native library gets the enum name in lower case, for example "smb" for SMB.
            _fsHandle = ManagedCreateFileSystem(FsType.ToString().ToLowerInvariant());
            if (_fsHandle == IntPtr.Zero)
            {
                throw new RemoteFileException("Failed to create file system instance. Check debug log for details.");
            }
        }

        /// <summary>
        /// The finalizer releases the native handle when Dispose was never called.
        /// </summary>
        ~FileSystemUnmanaged()
        {
            Dispose();
        }

        /// <summary>
        /// Connectives to the remote system if required and prepares to get file info.
        /// This doesn't actually open a file other than might be required to connect to 
        /// the remote (SMB requires I think that we open a file for this)
        /// </summary>
        /// <param name="serverName"></param> The remote server name to connect to
        /// <param name="path"></param> The remote path to connect to
        /// <param name="userName"></param> A username to connect to the remote with
        /// <param name="password"></param> A password to connect with
        /// <returns></returns> A FSEntry or null if it failed to connect.
        public FsEntry Connect(string serverName, string path, string userName, string password)
        {
            if (_fsHandle == IntPtr.Zero)
            {
                throw new RemoteFileException("File system not open.");
            }

            // A zero handle from the native connect makes FsEntryUnmanaged throw, so a failed
            // connect throws and does not return null.
            return new FsEntryUnmanaged(ManagedFsConnect(_fsHandle, serverName, path, userName, password), path);
        }

        /// <summary>
        /// Open a file by path on the file system
        /// </summary>
        /// <param name="path">The path to a file</param>
        /// <returns></returns>
        public FsEntry Open(string path)
        {
            if (_fsHandle == IntPtr.Zero)
            {
                throw new RemoteFileException("File system not open.");
            }

            return new FsEntryUnmanaged(ManagedFsOpen(_fsHandle, path), path);
        }

        public void Dispose()
        {
            if (_fsHandle != IntPtr.Zero)
                lock (this)
                {
                    if (_fsHandle != IntPtr.Zero)
                    {
                        ManagedFsRelease(_fsHandle);
                        _fsHandle = IntPtr.Zero;
                    }
                }
        }

        /// <summary>
        /// Structure representing file statistics of an entry
        /// </summary>
        public struct STAT
        {
            public uint st_mode;
            public uint st_ino;
            public uint st_dev;
            public uint st_uid;
            public uint st_gid;
            public long st_size;
            public long st_atime;
            public long st_mtime;
            public long st_ctime;
        }

        [DllImport("managed.box", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr ManagedCreateFileSystem(string fsname);

        [DllImport("managed.box", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr ManagedFsConnect(IntPtr fsHandle, string serverName, string path, string userName, string password);

        [DllImport("managed.box", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr ManagedFsOpen(IntPtr fsHandle, string path);

        [DllImport("managed.box", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr ManagedFsGetInputStream(IntPtr fileEntryHandle);

        [DllImport("managed.box", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ManagedFsInputStreamRead(IntPtr fileHandle, IntPtr pBuf, int nBytes);

        /// <summary>
        /// Passes SeekOrigin as its integer value, so the native side must use the same numbers for
        /// begin, current and end.
        /// </summary>
        [DllImport("managed.box", CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool ManagedFsInputStreamSeek(IntPtr fileHandle, Int64 pos, SeekOrigin origin);

        [DllImport("managed.box", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Int64 ManagedFsInputStreamTell(IntPtr fileHandle);

        [DllImport("managed.box", CallingConvention = CallingConvention.Cdecl)]
        internal static extern bool ManagedFsGetStat(IntPtr fileHandle, ref STAT stat);

        [DllImport("managed.box", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void ManagedFsRelease(IntPtr handle);
    }

    /// <summary>
    /// Entry for a native handle; the handle is never released by this class.
    /// </summary>
    class FsEntryUnmanaged : FsEntry
    {
        private IntPtr entryHandle;
        private string Path { get; set; }
        private FileSystemUnmanaged.STAT? _fileStat = null;
        internal FsEntryUnmanaged(IntPtr handle, string fspath)
        {
            Path = fspath;
            entryHandle = handle;
            if (entryHandle == IntPtr.Zero)
            {
                throw new RemoteFileException("Failed to create file system entry. Check debug log for details.");
            }
        }

        public override Stream Open()
        {
            FileSystemUnmanaged.STAT? stat = GetFileSystemStatus();
            if (!stat.HasValue)
            {
                throw new RemoteFileException("Failed to get file stats for " + Path + ". see debug log for details");
            }
            // Stats are read before the stream is opened so the stream's Length is known.
            var fileHandle = FileSystemUnmanaged.ManagedFsGetInputStream(entryHandle);
            return new FsStreamUnmanaged(fileHandle, stat.Value);
        }

        /// <summary>
        /// Stats are cached after the first success, so later changes to the file are not seen; a
        /// failure is not cached and is retried on the next call.
        /// </summary>
        private FileSystemUnmanaged.STAT? GetFileSystemStatus()
        {
            if (!_fileStat.HasValue)
            {
                FileSystemUnmanaged.STAT s = new FileSystemUnmanaged.STAT();
                if (FileSystemUnmanaged.ManagedFsGetStat(entryHandle, ref s))
                    _fileStat = s;
            }
            return _fileStat;
        }

        public override STAT? Stat
        {
            get
            {
                STAT? stat = null;
                var fileStat = GetFileSystemStatus();
                if (fileStat.HasValue)
                {
                    stat = new STAT
                    {
                        FileSize = fileStat.Value.st_size,
                        LastAccessTime = SelrifenUtils.FromSelrifenDate(fileStat.Value.st_atime),
                        LastWriteTime = SelrifenUtils.FromSelrifenDate(fileStat.Value.st_mtime)
                    };
                }
                return stat;
            }
        }
    }
}
