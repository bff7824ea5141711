/*
 * Sorts a backup log message into an error count, a numeric error set and an error code, all
 * returned through out parameters. ParseError first looks for an inline numeric code with the
 * NSRError regex, and two such codes end the call at once. A message holding a GSTDatabase element
 * is then loaded as XML and judged only by its status attribute through NSRSaveSet. Any other
 * message is checked against the Errors table, where the first entry whose texts all occur decides
 * the result. If no entry matches, a numeric code found by the regex becomes the error code.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml;
using Selrifen.ManagedAPI;

namespace Networker
{
	public class ErrorParser
	{
		/// <summary>
		/// Each out value is set to a default before any branch runs. Then errorCount ends as 0 or
		/// 1, and errorSet holds an ErrorSet member in numeric form.
		/// </summary>
		public static void ParseError( BackupJob job, string message, out long errorCount, out long errorSet, out string errorCode )
		{
			// The regex runs once here because its result serves two steps: the switch just below
			// and the fallback at the end.
			Match match = NSRError.Match(message);
			// This stays empty unless the match succeeds, and it is read only under match.Success.
			string nsrErrorCode = "";

			// These defaults mean "no error": count 0, set 0 and code NSR_N000. A message that
			// nothing recognises returns them unchanged.
			errorCount = 0;
			errorSet = 0;
			errorCode = "NSR_N000";

			// NetWorker v9+ includes error codes inline with the error message
			if( match.Success )
			{
				// The group holds only digits, so the code is compared as plain text with the case
				// labels.
				nsrErrorCode = match.Groups["errorCode"].Value;

				// Only these two codes end the call here. Any other inline code falls through, and
				// it is used only if the GST and table checks leave the message unclassified.
				switch( nsrErrorCode )
				{
					// This may be a legitimate error, but clients verify 
					// successful backup with this.
					case "98519" :

						// The count and set are reset to zero on purpose, so the caller gets the
						// inline code with no error counted.
						errorCount = 0;
						errorSet = 0;
						errorCode = nsrErrorCode;
            
						// Returning here skips the table, so the text of a message carrying this
						// code is never examined.
						return;

						// ACTION REQUIRED. A consolidate operation was interrupted. Run nsrim -Cc both.
					case "53294" :

						errorCount = 1;
						// The set is stored here as its int value.
						errorSet = (int)ErrorSet.BACKUP_SOFTWARE_ERROR;
						errorCode = nsrErrorCode;
            
						return;
				}
			}

			// Contains is an ordinal, case-sensitive test, unlike the table scan below, which
			// ignores case.
			if( message.Contains("<GSTDatabase") )
			{
				XmlDocument x = new XmlDocument();
				// With no resolver, LoadXml does not fetch external DTDs or entities while
				// parsing.
				x.XmlResolver = null;
				// The whole message must be well-formed XML. Stray text around the element, or
				// broken markup, makes LoadXml throw an XmlException, and this method does not
				// catch it.
				x.LoadXml(message);

				// The attribute is read from the root element. GetSaveSetStatus then turns the raw
				// status text into the success flag, the unknown flag, the error code and the
				// error set used below.
				string status = ( x.SelectSingleNode("/GSTDatabase") as XmlElement ).GetAttribute("status");
				NSRSaveSet.SaveSetStatus saveSetStatus = NSRSaveSet.GetSaveSetStatus(status);

				// A successful status keeps the defaults (0, 0, NSR_N000).
				if( !saveSetStatus.IsSuccessful )
				{
					if( saveSetStatus.IsUnknown )
					{
						// An unknown status is logged and then treated like any other failure, so
						// it still counts as one error.
						TimeLogger.LogDomError("Unknown GST save set status '{0}', setting to error.", status);
					}

					errorCount = 1;
					errorCode = saveSetStatus.ErrorCode;
					errorSet = saveSetStatus.ErrorSet.GetHashCode();
				}
        
				// Every GST message returns here, successful or not. The table and the inline-code
				// fallback therefore never apply to it, and any code the regex found is dropped.
				return;
			}
      
			// The table is scanned in order and the first entry whose texts both appear wins, so a
			// more specific entry must come before a shorter text it contains. For example "RPC
			// error: Unable to send" (NSR_E018) sits above "RPC error: " (NSR_E401), and "save:
			// cannot stat " with "Invalid argument" sits above the looser "cannot open" with
			// "Permission denied" (NSR_E109), which itself sits above the bare "Permission denied"
			// (NSR_E025).
			foreach( ErrorInfo error in Errors )
			{
				// A null or empty text counts as present. Each text may appear anywhere in the
				// message, in either order, and case is ignored. For example, "Cannot Open c:\x:
				// permission denied" matches NSR_E109 rather than the later NSR_E025.
				if( ( string.IsNullOrEmpty(error.ErrorText1) || message.IndexOf(error.ErrorText1, StringComparison.OrdinalIgnoreCase) >= 0 )
					&&
					( string.IsNullOrEmpty(error.ErrorText2) || message.IndexOf(error.ErrorText2, StringComparison.OrdinalIgnoreCase) >= 0 ) )
				{
					// Entries in BACKUP_NOT_AN_ERROR still report their code and set but add no
					// error. For example, "Completion Status: succeeded" gives NSR_N603 with a
					// count of 0.
					errorCount = ( error.ErrorSet == ErrorSet.BACKUP_NOT_AN_ERROR ? 0 : 1 ); 
					errorCode = error.ErrorCode;
					errorSet = error.ErrorSet.GetHashCode();

					// Returning stops the scan at the first match, so later entries are never
					// considered for this message.
					return;
				}
			}

			// Couldn't match, so use the NSR error code we found earlier (if any)
			if( match.Success )
			{
				// Only the code changes, and the count and set stay 0. For example, " 12345:nsrd:
				// disk busy" with no table match gives errorCode "12345", without an NSR_ prefix.
				errorCode = nsrErrorCode;
			}
		}

		/// <summary>
		/// The pattern needs a space, then digits captured as errorCode, a colon, a word starting
		/// with a letter, and another colon. " 12345:nsrd:" yields "12345", but the same text at
		/// the very start of the message has no leading space and does not match. The pattern is
		/// built once and shared by every call.
		/// </summary>
		public static readonly Regex NSRError = new Regex(" (?<errorCode>[0-9]+):[a-zA-Z][a-zA-Z_0-9]*:", RegexOptions.IgnoreCase | RegexOptions.Compiled );

		/// <summary>
		/// Each entry pairs one or two substrings with a code and a set, and a null ErrorText2
		/// means only ErrorText1 must appear. Short texts match widely: any message containing both
		/// "retr" and "attempted", such as "retrieve attempted", becomes NSR_N122 with no error
		/// counted. Likewise "level=" with "file" becomes NSR_N121. The field is static and not
		/// readonly, so replacing or editing the array changes the result of every later call.
		/// </summary>
		public static ErrorInfo[] Errors = new ErrorInfo[] 
		{
			new ErrorInfo { ErrorText1 = "aborted due to inactivity", ErrorText2 = null, ErrorCode = "NSR_E001", ErrorSet = ErrorSet.BACKUP_ABORTED_ERROR },

			new ErrorInfo { ErrorText1 = "<WARNING> : Expected", ErrorText2 = null, ErrorCode = "NSR_E002", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "The process cannot access the file because it is being used by another process.", ErrorText2 = null, ErrorCode = "NSR_E002", ErrorSet = ErrorSet.BACKUP_FILE_IO_ERROR },
			new ErrorInfo { ErrorText1 = "The process cannot access the file because it is being used by another process.", ErrorText2 = null, ErrorCode = "NSR_E002", ErrorSet = ErrorSet.BACKUP_FILE_IO_ERROR },
			new ErrorInfo { ErrorText1 = "(Access is denied.)", ErrorText2 = null, ErrorCode = "NSR_E003", ErrorSet = ErrorSet.BACKUP_FILE_PERMISSION_ERROR },

			new ErrorInfo { ErrorText1 = "Cannot contact nsrexecd service on", ErrorText2 = null, ErrorCode = "NSR_E005", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "Connection timed out", ErrorText2 = null, ErrorCode = "NSR_E006", ErrorSet = ErrorSet.BACKUP_NETWORK_ERROR },
			new ErrorInfo { ErrorText1 = "Network is unreachable", ErrorText2 = null, ErrorCode = "NSR_E007", ErrorSet = ErrorSet.BACKUP_NETWORK_ERROR },
			new ErrorInfo { ErrorText1 = "Connection refused", ErrorText2 = null, ErrorCode = "NSR_E008", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "Operation would block", ErrorText2 = null, ErrorCode = "NSR_E009", ErrorSet = ErrorSet.BACKUP_FILE_IO_ERROR },
			new ErrorInfo { ErrorText1 = "unexpected lockf problem: Bad file number", ErrorText2 = null, ErrorCode = "NSR_E010", ErrorSet = ErrorSet.BACKUP_FILE_IO_ERROR },
			new ErrorInfo { ErrorText1 = ": Resource temporarily unavailable.", ErrorText2 = null, ErrorCode = "NSR_E011", ErrorSet = ErrorSet.BACKUP_FILE_IO_ERROR },
			new ErrorInfo { ErrorText1 = "Warning: unsynchronized client clock detected.", ErrorText2 = null, ErrorCode = "NSR_E012", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "size grew during save", ErrorText2 = null, ErrorCode = "NSR_E013", ErrorSet = ErrorSet.BACKUP_FILE_VERIFY_ERROR },
			new ErrorInfo { ErrorText1 = "changed during save", ErrorText2 = null, ErrorCode = "NSR_E014", ErrorSet = ErrorSet.BACKUP_FILE_VERIFY_ERROR },
			new ErrorInfo { ErrorText1 = " is not a registered client", ErrorText2 = null, ErrorCode = "NSR_E015", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "cannot make export directory, File exists", ErrorText2 = null, ErrorCode = "NSR_E016", ErrorSet = ErrorSet.BACKUP_FILE_IO_ERROR },
			new ErrorInfo { ErrorText1 = "Cluster Database - Error saving", ErrorText2 = null, ErrorCode = "NSR_E017", ErrorSet = ErrorSet.BACKUP_NETWORK_ERROR },
			new ErrorInfo { ErrorText1 = "RPC error: Unable to send", ErrorText2 = null, ErrorCode = "NSR_E018", ErrorSet = ErrorSet.BACKUP_NETWORK_ERROR },
			new ErrorInfo { ErrorText1 = "RPC error, Can't encode arguments", ErrorText2 = null, ErrorCode = "NSR_E019", ErrorSet = ErrorSet.BACKUP_NETWORK_ERROR },
			new ErrorInfo { ErrorText1 = "save: Cannot open save session with", ErrorText2 = null, ErrorCode = "NSR_E020", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "save: exited on signal", ErrorText2 = null, ErrorCode = "NSR_E021", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "Removable Storage Database - Error saving", ErrorText2 = null, ErrorCode = "NSR_E022", ErrorSet = ErrorSet.BACKUP_NETWORK_ERROR },
			new ErrorInfo { ErrorText1 = "Removable Storage Database - rsmow: Cannot open a session:", ErrorText2 = null, ErrorCode = "NSR_E023", ErrorSet = ErrorSet.BACKUP_NETWORK_ERROR },
			new ErrorInfo { ErrorText1 = "Cannot start RDISK.EXE: The system cannot find the file specified.", ErrorText2 = null, ErrorCode = "NSR_E024", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "cannot open", ErrorText2 = "Permission denied", ErrorCode = "NSR_E109", ErrorSet = ErrorSet.BACKUP_FILE_PERMISSION_ERROR },
			new ErrorInfo { ErrorText1 = "Permission denied", ErrorText2 = null, ErrorCode = "NSR_E025", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "cannot request command execution", ErrorText2 = null, ErrorCode = "NSR_E026", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "No such file or directory", ErrorText2 = null, ErrorCode = "NSR_E027", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "SQL Server does not exist or access denied", ErrorText2 = null, ErrorCode = "NSR_E028", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "Cannot login to", ErrorText2 = null, ErrorCode = "NSR_E029", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "Bad argument(s) Invalid application name", ErrorText2 = null, ErrorCode = "NSR_E030", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "Error parsing parameter", ErrorText2 = null, ErrorCode = "NSR_E031", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "error, no matching devices; check storage nodes", ErrorText2 = null, ErrorCode = "NSR_E032", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "BR detected that the aborted flag was set in the media database.", ErrorText2 = null, ErrorCode = "NSR_E033", ErrorSet = ErrorSet.BACKUP_ABORTED_ERROR },
			new ErrorInfo { ErrorText1 = "BR detected that the valid flag was NOT set in the media database.", ErrorText2 = null, ErrorCode = "NSR_E034", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "BR resolved an ambiguity when cross-referencing the volume database with the savegroup log.", ErrorText2 = null, ErrorCode = "NSR_E035", ErrorSet = ErrorSet.BACKUP_NOT_AN_ERROR },
			new ErrorInfo { ErrorText1 = "BR couldn't cross-reference the savegroup log with the volume database.", ErrorText2 = null, ErrorCode = "NSR_E036", ErrorSet = ErrorSet.BACKUP_CONFIGURATION_ERROR },
			new ErrorInfo { ErrorText1 = "BR couldn't cross-reference the volume database with the savegroup log.", ErrorText2 = null, ErrorCode = "NSR_E037", ErrorSet = ErrorSet.BACKUP_CONFIGURATION_ERROR },
			new ErrorInfo { ErrorText1 = "Database", ErrorText2 = "does not exist", ErrorCode = "NSR_E038", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "Savegroup", ErrorText2 = "was ignored because it was in the", ErrorCode = "NSR_E039", ErrorSet = ErrorSet.BACKUP_NOT_AN_ERROR },
			new ErrorInfo { ErrorText1 = "Unsuccessful Save Sets", ErrorText2 = null, ErrorCode = "NSR_E040", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "Saveset incomplete (mminfo ssflags", ErrorText2 = null, ErrorCode = "NSR_E041", ErrorSet = ErrorSet.BACKUP_ABORTED_ERROR },
			new ErrorInfo { ErrorText1 = "A file cannot be read", ErrorText2 = null, ErrorCode = "NSR_E042", ErrorSet = ErrorSet.BACKUP_FILE_PERMISSION_ERROR },

			new ErrorInfo { ErrorText1 = "Backup Failed.", ErrorText2 = null, ErrorCode = "NSR_E101", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "save: error, update of ss failed", ErrorText2 = null, ErrorCode = "NSR_E102", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "save: shutdown failed", ErrorText2 = null, ErrorCode = "NSR_E103", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "cannot find the file", ErrorText2 = null, ErrorCode = "NSR_E104", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "save: cannot stat ", ErrorText2 = "Invalid argument", ErrorCode = "NSR_E105", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "No data sets can be found", ErrorText2 = null, ErrorCode = "NSR_E106", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "This data set is in use and cannot be accessed at this time", ErrorText2 = null, ErrorCode = "NSR_E107", ErrorSet = ErrorSet.BACKUP_FILE_IO_ERROR },
			new ErrorInfo { ErrorText1 = "unknown error 32 (0x20)", ErrorText2 = null, ErrorCode = "NSR_E108", ErrorSet = ErrorSet.BACKUP_FILE_IO_ERROR },
			new ErrorInfo { ErrorText1 = "cannot open a save session with networker server", ErrorText2 = null, ErrorCode = "NSR_E112", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "lost connection to server", ErrorText2 = null, ErrorCode = "NSR_E110", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "client is no longer in group", ErrorText2 = null, ErrorCode = "NSR_E111", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "IP address for host", ErrorText2 = "could not be determined through DNS.", ErrorCode = "NSR_E112", ErrorSet = ErrorSet.BACKUP_NETWORK_ERROR },
			new ErrorInfo { ErrorText1 = "Network connection could not be established", ErrorText2 = null, ErrorCode = "NSR_E113", ErrorSet = ErrorSet.BACKUP_NETWORK_ERROR },
			new ErrorInfo { ErrorText1 = "The file or directory is corrupted and unreadable", ErrorText2 = null, ErrorCode = "NSR_E114", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "VSS is currently enabled, so a VSS", ErrorText2 = "save set name must be used.", ErrorCode = "NSR_E115", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "is invalid for use with this save operation", ErrorText2 = null, ErrorCode = "NSR_E116", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "Unable to run ", ErrorText2 = null, ErrorCode = "NSR_E117", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "SYSTEM error: Server is disabled", ErrorText2 = null, ErrorCode = "NSR_E118", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "Cannot open savepnpc session with", ErrorText2 = null, ErrorCode = "NSR_E119", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },

			new ErrorInfo { ErrorText1 = "Added media operation:", ErrorText2 = null, ErrorCode = "NSR_N120", ErrorSet = ErrorSet.BACKUP_NOT_AN_ERROR },
			new ErrorInfo { ErrorText1 = "level=", ErrorText2 = "file", ErrorCode = "NSR_N121", ErrorSet = ErrorSet.BACKUP_NOT_AN_ERROR },
			new ErrorInfo { ErrorText1 = "retr", ErrorText2 = "attempted", ErrorCode = "NSR_N122", ErrorSet = ErrorSet.BACKUP_NOT_AN_ERROR },

			new ErrorInfo { ErrorText1 = "RPC error: ", ErrorText2 = null, ErrorCode = "NSR_E401", ErrorSet = ErrorSet.BACKUP_NETWORK_ERROR },
			new ErrorInfo { ErrorText1 = " was never started", ErrorText2 = null, ErrorCode = "NSR_E402", ErrorSet = ErrorSet.BACKUP_ABORTED_ERROR },
			new ErrorInfo { ErrorText1 = "Preprocessor failed", ErrorText2 = null, ErrorCode = "NSR_E403", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "cannot open printer", ErrorText2 = null, ErrorCode = "NSR_W001", ErrorSet = ErrorSet.BACKUP_NOT_AN_ERROR },
			new ErrorInfo { ErrorText1 = "exited with failure status", ErrorText2 = null, ErrorCode = "NSR_E404", ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR },
			new ErrorInfo { ErrorText1 = "Completion Status: aborted", ErrorText2 = null, ErrorCode = "NSR_E451", ErrorSet = ErrorSet.BACKUP_ABORTED_ERROR },
			new ErrorInfo { ErrorText1 = "unexpectedly exited", ErrorText2 = null, ErrorCode = "NSR_E601", ErrorSet = ErrorSet.BACKUP_NETWORK_ERROR },
			new ErrorInfo { ErrorText1 = "Completion Status: failed", ErrorText2 = null, ErrorCode = "NSR_E602", ErrorSet = ErrorSet.BACKUP_NETWORK_ERROR },
			new ErrorInfo { ErrorText1 = "Completion Status: succeeded", ErrorText2 = null, ErrorCode = "NSR_N603", ErrorSet = ErrorSet.BACKUP_NOT_AN_ERROR },
			new ErrorInfo { ErrorText1 = "Error receiving the backup list for host", ErrorText2 = null, ErrorCode = "NSR_N604", ErrorSet = ErrorSet.BACKUP_NETWORK_ERROR },
			new ErrorInfo { ErrorText1 = "Error splitting the clone volume for host", ErrorText2 = null, ErrorCode = "NSR_N605", ErrorSet = ErrorSet.BACKUP_NETWORK_ERROR },
			new ErrorInfo { ErrorText1 = "Fatal error in fracture clone attempt", ErrorText2 = null, ErrorCode = "NSR_N606", ErrorSet = ErrorSet.BACKUP_NETWORK_ERROR },
			new ErrorInfo { ErrorText1 = "Unable to quiesce ANP on database server", ErrorText2 = null, ErrorCode = "NSR_N607", ErrorSet = ErrorSet.BACKUP_NETWORK_ERROR },
		};
	}
}
