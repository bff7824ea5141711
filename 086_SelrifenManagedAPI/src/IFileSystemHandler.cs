using System;
using System.IO;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// Instantiate and initialize FileSystemHandler with the FilLocation of the logs (IP doesn't really matter)
	/// Call Open or Connect to get fsEntry, then call logDir.EntryCount.
	/// If Count > 0, you can expect log data.
	/// fileName = fsCnt.EntryName //path part is stripped so file name only
	/// fsEntry.Open() //FileStream
	/// </summary>
	internal interface IFileSystemHandler: IDisposable
	{
		/// <summary>
		/// File System Type.
		/// </summary>
		FileSystemType FsType { get; }

		/// <summary>
		/// File System Method.
		/// </summary>
		FileSystemMethod FsMethod { get; }

		/// <summary>
		/// Connect to the file system and browse given path.
		/// </summary>
		FsEntry Connect( String serverName, String path, String userName, String password );

		/// <summary>
		/// Open a file within the current context.
		/// </summary>
		FsEntry Open( String path );
	}

	/// <summary>
	/// TypeDefaultCode is 0, the value an unset field holds.
	/// </summary>
	public enum FileSystemMethod
	{
		TypeDefaultCode,
		UnmanagedCode,
		ManagedCode
	}

	/// <summary>
	/// The file system type.
	/// </summary>
	public enum FileSystemType
	{
		/// <summary>
		/// Numbering starts at 1, so 0 is not a defined FileSystemType.
		/// </summary>
		Local = 1,
		SMB = 2,
		SFTP = 3,
		Telnet = 4
	}

	/// <summary>
	/// protocol type
	/// </summary>
	public enum Authentication
	{
		/// <summary>
		/// Values are 10 and 20, not sequential.
		/// </summary>
		Windows = 10,
		SQL = 20
	}
}
