/*
 * Adapts SSH.NET's SftpClient to the file system handler interface. Connect only builds a
 * password-authenticated client and does not open a session, because each FsEntrySFTP connects it
 * on first use. Open needs a prior Connect, and Dispose releases the shared client.
 */
namespace Selrifen.ManagedAPI;

using System;
using Renci.SshNet;

// See https://sshnet.codeplex.com for SSH.NET library implementing the SSH1 and SSH2 protocols

internal class FileSystemSFTP : IFileSystemHandler, IDisposable
{
    private SftpClient? _sftp;

    public FileSystemType FsType
    {
        get { return FileSystemType.SFTP; }
    }

    public FileSystemMethod FsMethod
    {
        get { return FileSystemMethod.ManagedCode; }
    }

    public FsEntry Connect(string serverName,
                            string path,
                            string userName,
                            string password)
    {
        ConnectionInfo connectionInfo = new PasswordConnectionInfo(serverName, userName, password);
        _sftp = new SftpClient(connectionInfo);
        return new FsEntrySFTP(_sftp, path);
    }

    public FsEntry Open(string path)
    {
        if (_sftp == default)
            throw new RemoteFileException("File system not connected with previous call to connect.");

        return new FsEntrySFTP(_sftp, path);
    }

    public void Dispose()
    {
        // Checked again inside the lock so that concurrent Dispose calls release the client only
        // once.
        if (_sftp != default)
        {
            lock (this)
            {
                if (_sftp != default)
                {
                    _sftp.Dispose();
                    _sftp = default;
                }
            }
        }
    }
}
