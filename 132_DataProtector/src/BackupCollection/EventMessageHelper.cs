/*
 * Turns raw job messages into backup events by matching each one against a fixed table of known
 * event messages, first by message code and then by regular-expression search on the text.
 * FindPredefinedError does the lookup and keeps two process-wide caches: texts that matched
 * nothing, and entries already found by text, keyed by their error code.
 * CreateEventFromMessageData and GetBackupEvents copy the matched entry's error set and code onto
 * a fresh event, and an event counts as one error only when its error set is nonzero. The two
 * small string helpers pull a session name out of a restart notice and strip the domain from a
 * client name.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Selrifen.ManagedAPI;

namespace DataProtector.BackupCollection {
    public static partial class EventMessageHelper {
		/// <summary>
		/// Texts that matched no table entry, so later calls with the same text return null at once
		/// instead of running every regex again; nothing in this class ever removes entries.
		/// </summary>
		internal static ConcurrentBag<string> NotFoundEventMessages = new ConcurrentBag<string>();
		
		/// <summary>
		/// Cache of entries found by text search, keyed by ErrorCode; FindPredefinedError checks it
		/// before the static table, both by code and by text.
		/// </summary>
		internal static ConcurrentDictionary<string, EventMessage> FoundEventMessagesDict = new ConcurrentDictionary<string, EventMessage>();

		/// <summary>
		/// Lookup table searched both by code and by text. Order matters because both searches
		/// return the first entry that matches.
		/// </summary>
		internal static readonly EventMessage[] ProprietaryEventMessages = new EventMessage[]
		{
			new EventMessage(9639, "Waiting for media, copy might get available by import", "MM7153"),
			new EventMessage(2825, "No online devices available", "MM7156"),
			new EventMessage(2830, "no device(s) configured in largest scratch pool", "MM7158"),
			new EventMessage(2831, "A job is already scheduled for this media server and storage device", "MM7160"),
			new EventMessage(2835, "failed to write media label to media in drive", "MM7161"),
			new EventMessage(2836, "Incorrect media id", "MM7163"),
			new EventMessage(2837, "The specified media is write-protected", "MM7165"),
			new EventMessage(2841, "Found missing media", "MM7166"),
			new EventMessage(2842, "Search is inconclusive", "MM7167"),
			new EventMessage(2845, "Ejected media", "MM7169"),
			new EventMessage(2847, "Media was successfully mounted on this drive", "MM7170"),
			new EventMessage(2848, "Media was unmounted successfully", "MM7171"),
			new EventMessage(2851, "Loaded media successfully", "MM7173"),
			new EventMessage(2852, "Cleaned media successfully", "MM7174"),
			new EventMessage(2853, "Read device(s) serial number", "MM7175"),
			new EventMessage(2854, "The media server starts servicing device requests", "MM7176"),
			new EventMessage(2858, "The specified media is assigned to the robot", "MM7177"),
			new EventMessage(2861, "Updated media contents from device data", "MM7180"),
			new EventMessage(2866, "RSM failed to acknowledge your request", "MM7182"),
			new EventMessage(2865, "The specified media does not exist in this robot, either use -barcode or -slot options", "MM7183"),
			new EventMessage(2869, "Only one which, -search or -vault, can be specified", "MM7185"),
			new EventMessage(2870, "No media eligible for search criteria", "MM7187"),
			new EventMessage(2871, "Search error", "MM7188"),
			new EventMessage(2872, "Completed searching for media", "MM7190"),
			new EventMessage(2874, "Media is allocated", "MM7191"),
			new EventMessage(839, "${clientString} create Full Replica", "DF06285"),
			new EventMessage(840, "${clientString} create Incremental Replica", "DF06286"),
			new EventMessage(841, "Fail to create the log directory $path.", "DF06287"),
			new EventMessage(842, "No replication policy is defined", "DF06288"),
			new EventMessage(846, "Client create replica for Override Data Protection policy", "DF06290"),
			new EventMessage(847, "Client create replica for snapshot.", "DF06291"),
			new EventMessage(854, "Snapshot creation fails. Snapshot for Data Protector is not enabled on snapshot creation for $clientString  policy", "DF06292"),
			new EventMessage(855, "Client create replica for Unified File System Change Log", "DF06293"),
			new EventMessage(856, "Client create replica for VMware ESX Server Virtual Environment", "DF06294"),
			new EventMessage(857, "Client create replica for Windows Hyper-V Server Virtual Environment", "DF06295"),
			new EventMessage(858, "Client create replica for snapshot.", "DF06296"),
			new EventMessage(859, "Snapshot creation $snapName for Override Data Protection policy fails.", "DF06297"),
			new EventMessage(860, "Snapshot creation $snapName for NAS file-system fails..", "DF06298"),
			new EventMessage(861, "The Data Protector $serviceName is not running, SYSTEM account must start this service.", "DF06299"),
			new EventMessage(4355, "snapshot backup failed: ${infoString}", "DF06303"),
			new EventMessage(4360, "-mmdb option is only compatible with -backup, -pollBackup or -bs", "MM7194"),
			new EventMessage(5091, "These SAN object(s) does not exist : -object. Use the \"-list\" option to list all the SAN objects.", "MM7195"),
			new EventMessage(2837, "The specified backup data has been removed", "MM7197"),
			new EventMessage(2837, "The new media pool $name already exists", "MM7198"),
			new EventMessage(3110, "Pool policy cannot be updated for a pool Member", "MM7199"),
			new EventMessage(6831, "Media management session($session) may take a while to complete", "MM7205"),
			new EventMessage(3103, "Cell conflict resolution successful", "MM7206"),
			new EventMessage(3105, "-mountRet can only be used with -mountInterval", "MM7207"),
			new EventMessage(6804, "Media undelete successful", "MM7209"),
			new EventMessage(6867, "Pool $name already exists in database", "MM7211"),
			new EventMessage(3290, "Consistency checking was not requested, or was not completed.", "MM7212"),
			new EventMessage(3293, "It is not possible to initiate media server reconfiguration at this time", "MM7215"),
			new EventMessage(3294, "Unable to get resolution to scanning concern.", "MM7214"),
			new EventMessage(2859, "There is a discrepancy between cell physical whereabouts and its database information.", "MM7217"),
			new EventMessage(2843, "Drive in home slot and media not loaded.", "MM7219"),
			new EventMessage(2856, "Drive loaded with other media.", "MM7221"),
			new EventMessage(2863, "Could not verify that media is ejectable.", "MM7223"),
			new EventMessage(2840, "Robotic scanning was successful but barcodes could not be read.", "MM7225"),
			new EventMessage(2834, "Duplicated barcode found.", "MM7227"),
			new EventMessage(2846, "Could not find filemark.", "MM7229"),
			new EventMessage(2868, "Clean interrupted, drive errors found.", "MM7231"),
			new EventMessage(2867, "Set as cleanable failed.", "MM7233"),
			new EventMessage(2839, "Mount failed, cartridge cannot be loaded.", "MM7235"),
			new EventMessage(2838, "Shared drive is not available.", "MM7237"),
			new EventMessage(47391, "Import failed for $param.", "MM7239"),
			new EventMessage(2824, "No more cartridges for mount, increase timeout and try again.", "MM7241"),
			new EventMessage(2850, "No more cartridges for unmount, increase timeout and try again.", "MM7243"),
			new EventMessage(2873, "Could not locate space in the media.", "MM7245"),
			new EventMessage(2833, "Format failed.", "MM7247"),
			new EventMessage(2832, "Mount failed", "MM7249"),
			new EventMessage(2844, "Drive is not ready.", "MM7251"),
			new EventMessage(2849, "Unmount failed.", "MM7253"),
			new EventMessage(2852, "Load using ACSLIB failed.", "MM7255"),
			new EventMessage(39411, "Unlabeled or Unrecognized Media", "MM7257"),
			new EventMessage(2864, "Media is already in the target slot.", "MM7259")
		};

        public static BackupEvent CreateEventFromMessageData(MessageData message, IEnumerable<string> otherClientsInSameSession = null)
		{
			// Starts as a non-error with an empty proprietary code; these defaults stay as they
			// are when no table entry matches.
			var backupEvent = new BackupEvent
			{
				MessageText = message.Text,
				EventDate = SelrifenUtils.ToSelrifenDate(message.DateUtc),
				ErrorCount = 0,
				ProprietaryErrorCode = "",
				ErrorSet = 0
			};

			//Matches Error
			var matchesError = FindPredefinedError(message.Code, message.Text);
			if (matchesError != null)
			{
				//check for a cascading error
				var matchFound = false;
				string otherClient = null;
				// The cascading check runs only for matched errors with a nonzero set and when
				// other clients are given. Any stops at the first client name found in the text
				// and leaves that name in otherClient.
				if (matchesError.ErrorSet != 0 &&
					otherClientsInSameSession != null && 
					otherClientsInSameSession.Any(clientName => {
						// The name is escaped and wrapped in word boundaries, matched without
						// regard to case. Example: client "web" does not match "web01 failed",
						// because "0" is a word character, but it does match "host web failed".
						var match = Regex.IsMatch(message.Text, $@"\b{Regex.Escape(clientName)}\b", RegexOptions.IgnoreCase);
						if (match)
						{
							otherClient = clientName;
						}
						return match;
						}))
				{
					//this is less reliable as the error for this client might not exist in the same session, but the other one
					matchFound = true;
				}

				// On a match, ErrorSet and ErrorCount stay 0, so the event is kept as a non-error;
				// the proprietary code below is still copied.
				if (matchFound)
				{
					Logger.LogInfo($"Skipping message, the error is related to another client '{otherClient}' present in the same session.");
				}
				else
				{
					backupEvent.ErrorSet = matchesError.ErrorSet;
					if (backupEvent.ErrorSet != 0)
						backupEvent.ErrorCount = 1;
				}

				// Set in both branches, so even a skipped cascading error carries the matched
				// code.
				backupEvent.ProprietaryErrorCode = matchesError.ErrorCode;
			}
			else
			{
				// The log includes the header as well as the text. Normal-severity misses go to
				// debug level and all other severities to info.
				var fullMessage = message.Header + Environment.NewLine + message.Text;
				var logMessage = $"Could not find proprietary job message for message: {Environment.NewLine}{fullMessage}";
				if (message.Severity == MessageSeverity.Normal)
					Logger.LogDebug(logMessage);
				else
					Logger.LogInfo(logMessage);
			}

			return backupEvent;
		}
        
        /// <summary>
        /// Builds an event straight from a table entry with no message matching. The date is passed
        /// through as given, null included.
        /// </summary>
        public static BackupEvent CreateBackupEventFromEventMessage(EventMessage eventMessage, long? eventDate)
		{
			var backupEvent = new BackupEvent
			{
				MessageText = eventMessage.ErrorText,
				ErrorCount = 0,
				ProprietaryErrorCode = eventMessage.ErrorCode,
				EventDate = eventDate,
				ErrorSet = eventMessage.ErrorSet
			};
			// Same rule as the other builders: a nonzero error set counts as exactly one error.
			if (backupEvent.ErrorSet != 0)
				backupEvent.ErrorCount = 1;
			return backupEvent;
		}

        /// <summary>
        /// Produces one event per message, in input order, with the same matching as
        /// CreateEventFromMessageData but with no cascading-client check and no logging for misses;
        /// unmatched messages keep the default non-error values.
        /// </summary>
        public static List<BackupEvent> GetBackupEvents(List<MessageData> messages)
		{
			var events = new List<BackupEvent>();
			foreach (var message in messages)
			{
				var be = new BackupEvent
				{
					MessageText = message.Text,
					EventDate = SelrifenUtils.ToSelrifenDate(message.DateUtc),
					ErrorCount = 0,
					ProprietaryErrorCode = "",
					ErrorSet = 0
				};

				var matchesError = FindPredefinedError(message.Code, message.Text);

				if (matchesError != null)
				{
					be.ErrorSet = matchesError.ErrorSet;
					if (be.ErrorSet != 0)
						be.ErrorCount = 1;

					be.ProprietaryErrorCode = matchesError.ErrorCode;
				}
				events.Add(be);
			}

			return events;
		}

        public static EventMessage FindPredefinedError(string code, string text)
		{
			EventMessage foundMessage;
			// A blank or null code skips the code lookups and goes straight to text matching.
			if (!string.IsNullOrWhiteSpace(code))
			{
				if (FoundEventMessagesDict.TryGetValue(code, out foundMessage)) return foundMessage;
				
				// A hit in the table by code is returned without being added to the cache; only
				// text matches are cached below.
				foundMessage = ProprietaryEventMessages.FirstOrDefault(message => message.ErrorCode == code);
				if (foundMessage != null) return foundMessage;
			}
			
			// A text recorded as a miss returns null here even if a later call passes a code; the
			// code lookups above have already run by this point.
			if (NotFoundEventMessages.Contains(text)) return null;

			// Searching cached entries first lets repeated texts find their entry without scanning
			// the whole table again.
			foundMessage = FindErrorByText(FoundEventMessagesDict.Values, text);
			
			if (foundMessage != null) return foundMessage;
			
			foundMessage = FindErrorByText(ProprietaryEventMessages, text);
			
			if(foundMessage == null) NotFoundEventMessages.Add(text);
			else //Found now
			{
				// Entries without a code get a random GUID so they can serve as a dictionary key.
				// This changes the shared table entry itself, so later code lookups see the GUID.
				if (foundMessage.ErrorCode == null)
					foundMessage.ErrorCode = Guid.NewGuid().ToString();
				// TryAdd leaves an existing key untouched when another thread has already cached
				// the same code.
				FoundEventMessagesDict.TryAdd(foundMessage.ErrorCode, foundMessage);
			}

			return foundMessage;
		}

        /// <summary>
        /// Returns the first entry in enumeration order whose ErrorSearchText matches, or null.
        /// Entries with a null pattern are skipped, and each pattern is compiled anew on every
        /// call.
        /// </summary>
        public static EventMessage FindErrorByText(IEnumerable<EventMessage> lookupTable, string text)
		{
			foreach (var eventMessageInfo in lookupTable)
			{
				if (eventMessageInfo.ErrorSearchText == null) continue;
				var regex1 = new Regex(eventMessageInfo.ErrorSearchText, RegexOptions.IgnoreCase);
				if (!regex1.IsMatch(text)) continue;
				// Non-error entries (ErrorSet 0) are accepted on the case-insensitive match alone.
				if (eventMessageInfo.ErrorSet == 0)
					return eventMessageInfo;
				//errors also need a case-sensitive match
				var regex2 = new Regex(eventMessageInfo.ErrorSearchText);
				if (regex2.IsMatch(text))
					return eventMessageInfo;
			}

			return null;
		}

		public static bool HasSessionRestartMessage(string text, out string originalSession)
		{
			// Group P1 captures everything between the quotes. The greedy .+ runs to the last
			// quote before " will be restarted", so text with several quoted parts captures them
			// together.
			var regex = new Regex(@"The session ""(?<P1>.+)"" will be restarted.", RegexOptions.IgnoreCase);
			if (regex.IsMatch(text))
			{
				var match = regex.Match(text);
				if (match.Groups.Count >= 2)
				{
					// P1 is the only group in the pattern, so it is numbered 1 after the whole
					// match at 0. For the text: The session "S-17" will be restarted. the value is
					// S-17.
					var group = match.Groups[1];
					originalSession = group.Value;
					return true;
				}
			}

			// On no match the out value is null and the result is false.
			originalSession = null;
			return false;
		}
        
        internal static string GetClientNameWithoutDomain(string clientName)
		{
			// Null and empty names are returned unchanged.
			if (string.IsNullOrEmpty(clientName))
				return clientName;
			var idx = clientName.IndexOf('.');
			// Keeps everything before the first dot: "host.example.com" becomes "host", a name
			// with no dot comes back whole, and ".local" becomes an empty string.
			return idx > -1 ? clientName.Substring(0, idx) : clientName;
		}
    }
}
