/*
 * Reads and writes text files in a capture directory, so collected data can be saved in capture
 * mode and read back in playback mode. Init must run first: in capture mode the first chunk
 * deletes and recreates the directory, and in playback mode it checks that the directory exists.
 * SaveToFile and ReadFile both build their path through GetFilePath. A saved file is therefore
 * found again only with the same update type, from date and session name.
 */
using System;
using System.IO;
using Selrifen.Capture;
using Selrifen.ManagedAPI;

namespace DataProtector.BackupCollection
{
	internal class BackupCaptureUtility
	{
		private const string CapturefilesExtension = ".out";
		private const string InProgressJobsPrefix = "ip_";
		private const string SessionsFilePrefix = "sessions_";
		private const string SessionBackupJobsFilePrefix = "sessionJobs_";
		private const string SessionMessagesFilePrefix = "sessionMessages_";
		private const string ServerVersionFilePrefix = "serverVersion";
		private const string ScheduledBackupSpecificationsFilePrefix = "scheduledBackupSpecifications_";
		private const string DataListsFilePrefix = "dataLists_";
		private const string MediaDevicesFilePrefix = "mediaDevices";
		private const string DataListTypesFilePrefix = "dataListTypes";

		private readonly string _capturePath;
		/// <summary>
		/// InProgressJobs adds the ip_ prefix to every file name, which keeps in-progress captures
		/// apart from the other captures in the same directory.
		/// </summary>
		private readonly BackupUpdateType _backupUpdateType;
		private readonly Selrifen.Capture.Capture _captureMode;
		/// <summary>
		/// Only the sessions file name uses this date, so each from date gets its own sessions
		/// file.
		/// </summary>
		private readonly DateTime _fromDate;
		private readonly bool _isFirstChunkOfBackupCollection;

		public BackupCaptureUtility(BackupUpdateType backupUpdateType, string capturePath, Selrifen.Capture.Capture captureMode, DateTime fromDate, bool isFirstChunkOfBackupCollection)
		{
			_backupUpdateType = backupUpdateType;
			_capturePath = capturePath;
			_captureMode = captureMode;
			_fromDate = fromDate;
			_isFirstChunkOfBackupCollection = isFirstChunkOfBackupCollection;
		}

		public void Init()
		{
			if (_captureMode == Selrifen.Capture.Capture.Capture)
			{
				// Later chunks of the same collection reuse the directory, so the files written by
				// earlier chunks survive.
				if (_isFirstChunkOfBackupCollection)
				{
					Logger.LogDomInfo("Plugin is running in 'capture' mode", new object[0]);
					if (Directory.Exists(_capturePath))
					{
						Logger.LogDomWarn("Capture directory '{0}' already exists, deleting all its content", new object[]
						{
							_capturePath
						});
						// The recursive delete removes files left by an earlier run before
						// capturing starts.
						Directory.Delete(_capturePath, true);
					}
					Directory.CreateDirectory(_capturePath);
				}
			}
			else if (_captureMode == Selrifen.Capture.Capture.Playback)
			{
				Logger.LogDomInfo("Plugin is running in 'playback' mode", new object[0]);
				// Without the directory, playback has nothing to read, so it fails here instead of
				// each later read logging a missing file.
				if (!Directory.Exists(_capturePath))
				{
					throw new CollectBackupException("Playback path does not exist");
				}
			}
		}

		public void SaveToFile(CaptureFileType fileType, string content, string sessionName ="")
		{
			string filePath = GetFilePath(fileType, sessionName);
			// An existing file is only warned about; File.CreateText then overwrites it.
			if (File.Exists(filePath))
			{
				Logger.LogWarn("File:'{0}' already exists", new object[]
				{
					filePath
				});
			}
			using (StreamWriter streamWriter = File.CreateText(filePath))
			{
				streamWriter.Write(content);
				streamWriter.Flush();
			}
		}

		public string ReadFile(CaptureFileType fileType, string sessionName)
		{
			string filePath = GetFilePath(fileType, sessionName);
			return ReadFile(filePath);
		}

		public string ReadFile(string filePath)
		{
			string result;
			if (File.Exists(filePath))
			{
				using (StreamReader streamReader = File.OpenText(filePath))
				{
					result = streamReader.ReadToEnd();
				}
			}
			else
			{
				Logger.LogError("Unexpected missing file:'{0}'", new object[]
				{
					filePath
				});
				// A missing file is logged and yields an empty string rather than an exception, so
				// callers must expect empty content.
				result = string.Empty;
			}
			return result;
		}

		public string[] GetSessionFileNames()
		{
			// Example: with InProgressJobs the pattern is ip_sessions_*.out, which returns the
			// full path of every sessions file whatever its date.
			string text = _backupUpdateType == BackupUpdateType.InProgressJobs ? InProgressJobsPrefix : string.Empty;
			string searchPattern = text + SessionsFilePrefix + "*" + CapturefilesExtension;
			return Directory.GetFiles(_capturePath, searchPattern);
		}

		internal string GetFilePath(CaptureFileType fileType, string sessionName = "")
		{
			// Example: InProgressJobs, SessionBackupJobs and session name a/b give capturePath
			// combined with ip_sessionJobs_a-b.out.
			string text = _backupUpdateType == BackupUpdateType.InProgressJobs ? InProgressJobsPrefix : string.Empty;
			switch (fileType)
			{
				case CaptureFileType.Sessions:
					return Path.Combine(_capturePath, text + SessionsFilePrefix + _fromDate.ToSelrifenDate() + CapturefilesExtension);
				case CaptureFileType.SessionBackupJobs:
					return Path.Combine(_capturePath, text + SessionBackupJobsFilePrefix + ReplaceSlashes(sessionName) + CapturefilesExtension);
				case CaptureFileType.SessionMessages:
					return Path.Combine(_capturePath, text + SessionMessagesFilePrefix + ReplaceSlashes(sessionName) + CapturefilesExtension);
				case CaptureFileType.ServerVersion:
					return Path.Combine(_capturePath, text + ServerVersionFilePrefix + CapturefilesExtension);
				case CaptureFileType.ScheduledBackupSpecifications:
					return Path.Combine(_capturePath, text + ScheduledBackupSpecificationsFilePrefix + CapturefilesExtension);
				case CaptureFileType.DataLists:
					return Path.Combine(_capturePath, text + DataListsFilePrefix + CapturefilesExtension);
				case CaptureFileType.MediaDevices:
					return Path.Combine(_capturePath, text + MediaDevicesFilePrefix + CapturefilesExtension);
				case CaptureFileType.DataListTypes:
					return Path.Combine(_capturePath, text + DataListTypesFilePrefix + CapturefilesExtension);
			}
			// A file type not listed above yields an empty path.
			return "";
		}

		private static string ReplaceSlashes(string sessionName)
		{
			// Slashes in session names become dashes, so the name stays a single file name instead
			// of a nested path.
			return sessionName.Replace('/', '-');
		}
	}
}
