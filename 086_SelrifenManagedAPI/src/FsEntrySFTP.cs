/*
 * Represents one remote path on an SftpClient shared with its handler. Stat and Open both go
 * through getSftpClient, which opens the SSH session on first use, so an entry works right after
 * FileSystemSFTP.Connect. Stat copies the size and times into a STAT. Open returns a read stream
 * and logs the session's negotiated algorithms.
 */
namespace Selrifen.ManagedAPI;

using System.IO;
using Renci.SshNet;
using Renci.SshNet.Sftp;

// See https://sshnet.codeplex.com for SSH.NET library implementing the SSH1 and SSH2 protocols

internal class FsEntrySFTP : FsEntry
{
	public FsEntrySFTP(SftpClient sftp, string path)
	{
		_sftp = sftp;
		_path = path;
	}

	private SftpClient getSftpClient()
	{
		// The client is shared by every entry from the same handler, so only the first call made
		// through any of them connects.
		if (!_sftp.IsConnected)
			_sftp.Connect();
		return _sftp;
	}

	private SftpClient? _sftp;
	private string _path;

	public override STAT? Stat
	{
		get
		{
			STAT? ret = default;
			SftpFileAttributes? r = getSftpClient().GetAttributes(_path);
			// A null attribute result yields a null STAT rather than an exception.
			if (r != default)
			{
				ret = new STAT()
				{
					FileSize = r.Size,
					LastAccessTime = r.LastAccessTime,
					LastWriteTime = r.LastWriteTime,
				};
			}
			return ret;
		}
	}

	public override Stream Open()
	{
		SftpFileStream stream = getSftpClient().OpenRead(_path);
		// Logged after OpenRead, when the session is already connected and these negotiated values
		// are available.
		Logger.LogDebug("Open SFTP stream to host {0} as {1} on file {2}.", _sftp.ConnectionInfo.Host, _sftp.ConnectionInfo.Username, _path);
		Logger.LogDebug("   ClientEncryption: {0}", _sftp.ConnectionInfo.CurrentClientEncryption);
		Logger.LogDebug("   ServerEncryption: {0}", _sftp.ConnectionInfo.CurrentServerEncryption);
		Logger.LogDebug("   ClientCompressionAlgorithm: {0}", _sftp.ConnectionInfo.CurrentClientCompressionAlgorithm);
		Logger.LogDebug("   ServerCompressionAlgorithm: {0}", _sftp.ConnectionInfo.CurrentServerCompressionAlgorithm);
		Logger.LogDebug("   ClientHmacAlgorithm: {0}", _sftp.ConnectionInfo.CurrentClientHmacAlgorithm);
		Logger.LogDebug("   ServerHmacAlgorithm: {0}", _sftp.ConnectionInfo.CurrentServerHmacAlgorithm);
		Logger.LogDebug("   HostKeyAlgorithm: {0}", _sftp.ConnectionInfo.CurrentHostKeyAlgorithm);
		Logger.LogDebug("   KeyExchangeAlgorithm: {0}", _sftp.ConnectionInfo.CurrentKeyExchangeAlgorithm);
		return stream;
	}
}
