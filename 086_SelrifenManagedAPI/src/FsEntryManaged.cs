namespace Selrifen.ManagedAPI;

using System;
using System.IO;
using System.Security.Principal;
using System.Security.AccessControl;

public class FsEntryManaged : FsEntry
{
	public FsEntryManaged(string filePath)
	{
		_filePath = filePath;
	}

	private FsEntryManaged()
	{
	}

	public static FsEntryManaged NewInstance()
	{
		return new FsEntryManaged();
	}

	private string _filePath;

	/// <summary>
	/// Always reports size 0 and DateTime.MinValue times, not the file's real attributes, so it
	/// cannot be used for size or age checks.
	/// </summary>
	public override STAT? Stat
	{
		//since we will never call this in the context
		//method was added to support file sytem types
		//we will have to simulate the call
		get { return new STAT() { FileSize = 0, LastAccessTime = DateTime.MinValue, LastWriteTime = DateTime.MinValue }; }
	}

	/// <summary>
	/// Read-only. Access relies on the share mapping made by FileSystem.Connect.
	/// </summary>
	public override Stream Open()
	{
		return File.OpenRead(_filePath);
	}
}
