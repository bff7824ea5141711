/*
 * Turns a sequence of RMAN log lines into messages and file lists on one backup job object. Parse
 * feeds each line to ParseLine, which tries the pattern table in turn and dispatches on the first
 * pattern that matches. A flag, set by a "Starting backup/restore" line and cleared by a
 * "Finished" line, gates most handlers: outside that window their lines are logged as warnings and
 * dropped. RMAN errors seen outside a job are collected separately and read back through
 * GetServerEventMessageData after Parse.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace OracleRman
{
	public class LogParser
	{
		/// <summary>
		/// Only stored here; the sequence is enumerated when Parse runs.
		/// </summary>
		private IEnumerable<string> _lines;
		/// <summary>
		/// The job passed in by the caller; its start time also stamps RMAN errors that arrive
		/// before any job has started.
		/// </summary>
		private BackupJobData _backupJobDataItem;
		/// <summary>
		/// Null until the first Starting line, then the same object as _backupJobDataItem; it is
		/// never reset, so a Finished line does not clear it.
		/// </summary>
		private BackupJobData _currentBackupJob;

		/// <summary>
		/// True between a Starting and a Finished line. A second Starting line with no Finished in
		/// between just sets it again, and messages keep going to the same job.
		/// </summary>
		private bool _isInBackupOrRestore = false;
		/// <summary>
		/// Matching uses Regex.Match, so a pattern can hit anywhere inside a line; named groups
		/// become the property keys the handlers read, such as "archivelog", "filename" and
		/// "errorcode".
		/// </summary>
		private Dictionary<LineType, string> LineRegExes = new Dictionary<LineType, string>()
		{
			{ LineType.ConnectedToTargetDatabase,		@"connected to target database:\s+(?<DBSID>.+)\s+\(DBID=(?<DBID>\d+)([^\d]+)\)" },
			{ LineType.StartingBackupOrRestore,			@"Starting (?<jobtype>backup|restore) at (?<startdate>.+)" },
			{ LineType.FinishedBackupOrRestore,			@"Finished (?<jobtype>backup|restore) at (?<enddate>.+)" },
			{ LineType.ChannelStartingPieceAt,			@"channel (.+): starting piece [0-9]+ at (.+)" },
			{ LineType.ChannelFinishedPieceAt,			@"channel (.+): finished piece [0-9]+ at (.+)" },
			{ LineType.ChannelStartingLevelBackupset,	@"channel (.+): starting (?<level>.+) datafile backup set" },
			{ LineType.ChannelBackupSetComplete,		@"channel (.+): backup set complete, elapsed time: (?<time>.+)" },
			{ LineType.InputDatafile,					@"input datafile file [\w]+=[\d]+ name=(?<filename>.+)" },
			{ LineType.RestoreDataFile,					@"channel (.+): restoring datafile (?<number>.+) to (?<filename>.+)" },
			{ LineType.RestoreControlFile,				@"channel (.+): restoring control file" },
			{ LineType.RestoreArchiveLog,				@"channel (.+): restoring archived log" },
			{ LineType.PieceHandle,						@"piece handle=(?<piecehandle>.+) tag=(.+) comment=(.+)" },
			{ LineType.InputArchiveLog,					@"archived log (?<archivelog>.+)" },
			{ LineType.BackupControlFile,				@"including current control file in backup set" },
			{ LineType.SPFile,							@"including current SPFILE in backup set" },
			{ LineType.RmanError,						@"RMAN-(?<errorcode>\d+)[\s:+](.+)" },
			{ LineType.OracleError,						@"ORA-(?<errorcode>\d+)[\s:+](.+)" }
		};

		/// <summary>
		/// RMAN error messages found outside a job window, each stamped by
		/// GetServerMessageDateTime.
		/// </summary>
		List<MessageData> _serverEventsMessageData = new List<MessageData>();
		
		public LogParser(IEnumerable<string> lines, BackupJobData backupJobDataItem)
		{
			_lines = lines;
			_backupJobDataItem = backupJobDataItem;
		}

		/// <summary>
		/// Returns the list itself, so it reflects whatever Parse has added so far.
		/// </summary>
		public List<MessageData> GetServerEventMessageData()
		{
			return _serverEventsMessageData;
		}

		public void Parse()
		{
			foreach (var line in _lines)
			{
				ParseLine(line);
			}
		}

		private void ParseLine(string line)
		{
			// Null or empty lines are skipped before any pattern is tried.
			if (string.IsNullOrEmpty(line))
			{
				return;
			}

			// The break after the switch ends this loop, so a line matching several patterns is
			// handled once, by whichever comes first in the dictionary's enumeration order.
			foreach (var lineRegex in LineRegExes)
			{
				IDictionary<string, string> properties;
				if (GetNamedGroup(line, lineRegex.Value, out properties))
				{
					switch (lineRegex.Key)
					{
						case LineType.StartingBackupOrRestore:
							{
								ProcessStartingBackupOrRestore(line, properties);
								break;
							}
						case LineType.FinishedBackupOrRestore:
							{
								ProcessFinishedBackupOrRestore(line, properties);
								break;
							}
						case LineType.ChannelStartingPieceAt:
						case LineType.ChannelFinishedPieceAt:
						case LineType.ChannelStartingLevelBackupset:
						case LineType.ChannelBackupSetComplete:
						case LineType.PieceHandle:
							{
								// These lines only add their raw text as a message; outside a job
								// they are warned about and dropped.
								if (!_isInBackupOrRestore)
								{
									Logger.LogWarn("Backup or Restore job has not started yet, unexpected message: {0}", line);
									return;
								}
								// Timed at the job start, not at the time printed in the line; the
								// captured text is not parsed.
								AddMessageToBackupJob(line, _currentBackupJob.StartDateTimeLocal);
								break;
							}
						case LineType.InputDatafile:
						case LineType.RestoreDataFile:
							{
								ProcessDataFile(line, properties);
								break;
							}
						case LineType.InputArchiveLog:
							{
								ProcessInputArchiveLog(line, properties);
								break;
							}
						case LineType.RestoreArchiveLog:
							{
								ProcessRestoreArchiveLog(line);
								break;
							}
						case LineType.RestoreControlFile:
						case LineType.BackupControlFile:
							{
								ProcessControlFile(line);
								break;
							}
						case LineType.SPFile:
							{
								ProcessSPFile(line);
								break;
							}
						case LineType.RmanError:
							{
								ProcessRmanError(line, properties);
								break;
							}
						case LineType.OracleError:
							{
								ProcessOracleError(line, properties);
								break;
							}
						// ConnectedToTargetDatabase lands here: its match stops later patterns
						// from being tried, but nothing is recorded.
						default:
							{
								break;
							}
					}
					break;
				}
			}
		}

		private void ProcessRestoreArchiveLog(string line)
		{
			if (!_isInBackupOrRestore)
			{
				Logger.LogWarn("Backup or Restore job has not started yet, unexpected message: {0}", line);
				return;
			}
			// Adds the literal text "archivelog", one entry per matching line, since this pattern
			// captures no log name.
			_currentBackupJob.ArchiveLogs.Add("archivelog");
			AddMessageToBackupJob(line, _currentBackupJob.StartDateTimeLocal);
		}

		private void ProcessSPFile(string line)
		{
			if (!_isInBackupOrRestore)
			{
				Logger.LogWarn("Backup or Restore job has not started yet, unexpected message: {0}", line);
				return;
			}
			_currentBackupJob.SPFiles.Add(line);
			AddMessageToBackupJob(line, _currentBackupJob.StartDateTimeLocal);
		}

		private void ProcessControlFile(string line)
		{
			if (!_isInBackupOrRestore)
			{
				Logger.LogWarn("Backup or Restore job has not started yet, unexpected message: {0}", line);
				return;
			}
			_currentBackupJob.ControlFiles.Add(line);
			AddMessageToBackupJob(line, _currentBackupJob.StartDateTimeLocal);
		}

		private void ProcessInputArchiveLog(string line, IDictionary<string, string> props)
		{
			if (!_isInBackupOrRestore)
			{
				Logger.LogWarn("Backup or Restore job has not started yet, unexpected message: {0}", line);
				return;
			}
			_currentBackupJob.ArchiveLogs.Add(props["archivelog"]);
			AddMessageToBackupJob(line, _currentBackupJob.StartDateTimeLocal);
		}

		private void ProcessDataFile(string line, IDictionary<string, string> props)
		{
			if (!_isInBackupOrRestore)
			{
				Logger.LogWarn("Backup or Restore job has not started yet, unexpected message: {0}", line);
				return;
			}
			// Both the InputDatafile and RestoreDataFile patterns define a "filename" group, so
			// after a match this lookup finds a value.
			_currentBackupJob.InputDataFiles.Add(props["filename"]);
			AddMessageToBackupJob(line, _currentBackupJob.StartDateTimeLocal);
		}

		private void ProcessOracleError(string line, IDictionary<string, string> props)
		{
			int errorCode;
			// The errorcode group is \d+, so parsing fails only when the digits overflow int.
			// Outside a job Oracle errors are dropped without a warning, unlike RMAN errors.
			if (int.TryParse(props["errorcode"], out errorCode))
			{
				if (_isInBackupOrRestore)
				{
					AddMessageToBackupJob(line, _currentBackupJob.StartDateTimeLocal, errorCode, ErrorMessageSource.Oracle);
				}
			}
			else
			{
				Logger.LogWarn("Could not parse error code from Oracle message: {0}", line);
			}
		}

		private void ProcessRmanError(string line, IDictionary<string, string> props)
		{
			int errorCode;
			// For example "RMAN-00123: text" yields errorcode "00123", parsed as 123. Codes in
			// BackupJobHelper.ErrorCodesToIgnore are discarded before the job state is checked.
			if (int.TryParse(props["errorcode"], out errorCode))
			{
				if (BackupJobHelper.ErrorCodesToIgnore.Contains(errorCode))
				{
					return;
				}

				if (_isInBackupOrRestore)
				{
					AddMessageToBackupJob(line, _currentBackupJob.StartDateTimeLocal, errorCode, ErrorMessageSource.Rman);
				}
				else
				{
					// Outside a job the error goes to the server-event list instead, stamped with
					// the job start time if no job has started yet, or with the job end time after
					// one has finished.
					MessageData msgData = new MessageData(line, GetServerMessageDateTime(), errorCode, ErrorMessageSource.Rman);
					_serverEventsMessageData.Add(msgData);
				}
			}
			else
			{
				Logger.LogWarn("Could not parse error code from Rman message: {0}", line);
			}
		}

		private DateTime GetServerMessageDateTime()
		{
			if (_currentBackupJob == null)
			{
				// Backup hasn't started
				return _backupJobDataItem.StartDateTimeLocal;
			}
			return _currentBackupJob.EndDateTimeLocal;
		}

		/// <summary>
		/// Every job message goes through here; _currentBackupJob must be set, which the
		/// _isInBackupOrRestore checks ensure because the flag is only ever set together with it.
		/// </summary>
		private void AddMessageToBackupJob(string line, DateTime messageTime, int? errorCode = null, ErrorMessageSource? errorMessageSource = null)
		{
			MessageData msg = new MessageData(line, messageTime, errorCode, errorMessageSource);
			_currentBackupJob.Messages.Add(msg);
		}

		private void ProcessStartingBackupOrRestore(string line, IDictionary<string, string> props)
		{
			// The flag and job reference are set before the message is added, so the Starting line
			// itself becomes the job's first message, timed at StartDateTimeLocal.
			_isInBackupOrRestore = true;
			_currentBackupJob = _backupJobDataItem;

			AddMessageToBackupJob(line, _currentBackupJob.StartDateTimeLocal);
		}

		private void ProcessFinishedBackupOrRestore(string line, IDictionary<string, string> props)
		{
			if (!_isInBackupOrRestore)
			{
				Logger.LogWarn("Backup or Restore job has not started yet, unexpected message: {0}", line);
				return;
			}
			// Only the flag is cleared; _currentBackupJob stays set, so later RMAN errors go to
			// the server-event list stamped with this job's end time.
			_isInBackupOrRestore = false;

			AddMessageToBackupJob(line, _currentBackupJob.EndDateTimeLocal);
		}

		/// <summary>
		/// Gets properties from the content using a regular expression with named groups
		/// </summary>
		/// <param name="content">Content to extract data from</param>
		/// <param name="pattern">Regex pattern with named groups</param>
		/// <param name="properties">Properties collection</param>
		/// <returns>A boolean value indicating if the content matches the pattern and groups with values should exist</returns>
		private static bool GetNamedGroup(string content, string pattern, out IDictionary<string, string> properties)
		{
			// Assigned even when the match fails; callers only read it when the method returns
			// true.
			properties = new Dictionary<string, string>();
			var regEx = new Regex(pattern);
			var match = regEx.Match(content);
			if (match != null && match.Success)
			{
				// GetGroupNames lists unnamed groups first and named ones after, the same
				// numbering match.Groups uses, so keys[i] names Groups[i]; index 0, the whole
				// match, is skipped. For the RMAN error pattern the names are "0", "1",
				// "errorcode", and "RMAN-00123: text" gives {"1": " text", "errorcode": "00123"}.
				var keys = regEx.GetGroupNames();
				if (match.Groups != null && keys != null && match.Groups.Count == keys.Length)
				{
					for (int i = 1; i < match.Groups.Count; i++)
					{
						if (!properties.ContainsKey(keys[i]))
						{
							properties.Add(keys[i], match.Groups[i].Value);
						}
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Keys of the pattern table; a value not handled in ParseLine's switch falls to its
		/// default case.
		/// </summary>
		private enum LineType
		{
			ConnectedToTargetDatabase,
			StartingBackupOrRestore,
			FinishedBackupOrRestore,
			ChannelStartingPieceAt,
			ChannelFinishedPieceAt,
			ChannelStartingLevelBackupset,
			ChannelBackupSetComplete,
			InputDatafile,
			RestoreDataFile,
			RestoreControlFile,
			RestoreArchiveLog,
			PieceHandle,
			InputArchiveLog,
			BackupControlFile,
			SPFile,
			RmanError,
			OracleError
		}
	}
}
