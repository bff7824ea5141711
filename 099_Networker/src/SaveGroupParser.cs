/*
 * Turns savegrp log lines into backup sessions, each with its clients and save sets, and into
 * per-save-set results. GetMessages walks the repository's stored log rows, sets the current line,
 * date and server, and yields each message to the base parser. The base parser matches the message
 * against the ParseMethod patterns below, each tagged with the parser state it applies in. The
 * handlers fill one shared in-progress NSRSaveGroup through ObtainClient and ObtainSaveSet; moving
 * back to READY_FOR_SESSION, or running out of rows, completes it and CommitSession files it by
 * group name and start time. Once GetMessages is exhausted, GetNsrSaveGroups yields the filed
 * sessions and stages their save-set rows in the repository.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;
using Selrifen.ManagedAPI;

namespace Networker
{
	
	/// <summary>
	/// Per-row context (LineNumber, CharPosition, MessageDate, Server, CurrentLine) lives in fields
	/// that every handler reads, so a handler receives only the match and the message text, not the
	/// log row itself.
	/// </summary>
	class SaveGroupParser : BasicParser
	{
		/// <summary>
		/// Last message yielded by GetMessages, after any leading " V " is removed; only the
		/// state-change debug log reads it.
		/// </summary>
		private string CurrentLine;
		/// <summary>
		/// Status given to save sets seen after a "--- ... Save Sets ---" banner: "succeeded" or
		/// "failed". It is null until the first banner and then keeps the last banner's value.
		/// </summary>
		private string SaveSetStatus;
		/// <summary>
		/// Source of the log rows, the server time zone and the group client map, and the sink for
		/// the staged save-set rows.
		/// </summary>
		private NsrRepository NsrRep;

		/// <summary>
		/// Assigning the current value does nothing, so repeated READY_FOR_SESSION assignments
		/// never commit twice. A new value is logged, cached warnings are dropped, and a change to
		/// READY_FOR_SESSION completes and commits the current session.
		/// </summary>
		protected override long ParserState
		{
			get
			{
				return parserState;
			}
			set
			{
				if (parserState != value)
				{
					parserState = value;

					TimeLogger.LogDebug("NetWorker: Save group parser changed state to {0} at line {1}: '{2}'", parserState, LineNumber, CurrentLine);

					// Warnings reach a save set only through FlushWarnings when a save-set line
					// follows them, so any that are left are discarded on every state change and
					// never carry into the next section.
					if (session != null && session.CachedWarnings.Count > 0)
					{
						TimeLogger.LogDebug("NetWorker: Some warnings were not assigned to a saveset. Ignored.");
						session.CachedWarnings.Clear();
					}

					// Read next session
					if (parserState == NSRSaveGroup.READY_FOR_SESSION)
					{
						// CommitSession may swap session for a fresh NSRSaveGroup, so fields the
						// calling handler sets after changing state land on the new session. A
						// session that is neither valid nor completed-and-nameless is kept and
						// goes on collecting lines.
						session.Complete();
						CommitSession();
					}
				}

			}
		}

		/// <summary>
		/// Overwritten for every row, falling back to DefaultServerName when the row has no server
		/// name, so after the loop it holds the last row's server.
		/// </summary>
		public string Server { get; private set; }
		public string DefaultServerName { get; private set; }
		/// <summary>
		/// A session ending before StartDate, or at or after EndDate, is discarded in
		/// CommitSession, and reading stops once a committed session has ended at or after EndDate.
		/// </summary>
		public DateTime StartDate { get; private set; }
		public DateTime EndDate { get; private set; }

		#region Private Fields
		/// <summary>
		/// Starting in READY_FOR_SESSION means the first change goes to another state and cannot
		/// commit an empty session.
		/// </summary>
		private long parserState = NSRSaveGroup.READY_FOR_SESSION;
		/// <summary>
		/// Date of the current row, stamped on every message, warning and client that the handlers
		/// add.
		/// </summary>
		private DateTime MessageDate = DateTime.MinValue;
		/// <summary>
		/// Latest end time of any session passed to CommitSession, including sessions it then
		/// discards for their dates.
		/// </summary>
		private DateTime LastSessionEndDate = DateTime.MinValue;
		private Dictionary<string, Dictionary<string, HashSet<string>>> ClientMap = new Dictionary<string, Dictionary<string, HashSet<string>>>();
		/// <summary>
		/// Filed sessions keyed by group name, then by start time; a second session with the same
		/// pair is merged into the first.
		/// </summary>
		private Dictionary<string, Dictionary<DateTime, NSRSaveGroup>> sessions = new Dictionary<string, Dictionary<DateTime, NSRSaveGroup>>();
		/// <summary>
		/// The session the handlers are filling now; CommitSession replaces it whenever it files or
		/// drops it.
		/// </summary>
		private NSRSaveGroup session = new NSRSaveGroup { Source = "savegrp" };
		/// <summary>
		/// Message text mapped to the set of dates it was seen on, filled by AddServerMessage.
		/// </summary>
		private Dictionary<string, HashSet<DateTime>> ServerMessages = new Dictionary<string, HashSet<DateTime>>();
		#endregion // Private Fields

		#region Constructor
		/// <summary>
		/// A null, empty or whitespace default server name is rejected because it is the fallback
		/// for rows and groups that lack one.
		/// </summary>
		public SaveGroupParser(string defaultServerName, DateTime startDate, DateTime endDate, NsrRepository rep)
		{
			if (String.IsNullOrWhiteSpace(defaultServerName))
				throw new ArgumentNullException("defaultServerName");

			NsrRep = rep;
			DefaultServerName = defaultServerName;
			StartDate = startDate;
			EndDate = endDate;
			TimeLogger.LogDebug("NetWorker: Save group parser initialized to state {0}", parserState);
		}

		/// <summary>
		/// Lazy iterator: nothing runs until it is enumerated. The closing Complete and
		/// CommitSession run only when the rows run out; leaving through the EndDate check (yield
		/// break) skips them, and so does a caller that stops enumerating early.
		/// </summary>
		public IEnumerable<string> GetMessages()
		{
			// Position is reset so handlers see zero until the first row sets it.
			LineNumber = 0;
			CharPosition = 0;
			foreach (SaveGroupLog log in NsrRep.SaveGroupLog)
			{
				// If we are out of range, just be done
				if (LastSessionEndDate >= EndDate)
				{
					// The test uses sessions already committed, so the first row skipped is the
					// one read after the first session ending at or after EndDate was filed.
					yield break;
				}
				LineNumber = log.LineNumber;
				CharPosition = log.CharPosition;
				MessageDate = log.MessageDate;
				Server = String.IsNullOrEmpty(log.ServerName) ? DefaultServerName : log.ServerName;
				string msg = log.Message;

				// Note: The substring code is only in there due to the nsrjobd parser; otherwise included lines do not get parsed properly and various bits of other jobs can get identified.
				// This exists in each parser and a much better solution would be to have the lines be stored in database pre-trimmed.
				if (msg.StartsWith(" V "))
				{
					// Only one leading " V " is removed; e.g. " V savegrp: x" becomes "savegrp:
					// x".
					msg = msg.Substring(" V ".Length);
				}
				CurrentLine = msg;
				// The context fields set above keep these values until the caller asks for the
				// next message.
				yield return msg;
			}
			// Files the session still open at the end of the rows, so a log that ends without a
			// final state change still yields its last group.
			session.Complete();
			CommitSession();
		}

		/// <summary>
		/// Reads only what CommitSession filed, so a session still open is not included. Each
		/// group's ServerName is overwritten with the last row's server, or DefaultServerName,
		/// before its save-set rows are built.
		/// </summary>
		public IEnumerable<NSRSaveGroup> GetNsrSaveGroups()
		{
			foreach (Dictionary<DateTime, NSRSaveGroup> ss in sessions.Values)
			{
				foreach (NSRSaveGroup val in ss.Values)
				{
					// Correct Server Info.
					if (String.IsNullOrEmpty(Server))
						val.ServerName = DefaultServerName;
					else
						val.ServerName = Server;

					// AddRange enumerates GetNsrSaveSets to the end here, which also settles
					// Status for "completed" groups before the group is yielded.
					NsrRep._SaveGroupLogStaging.AddRange(GetNsrSaveSets(val));
					yield return val;
				}
			}
		}

		/// <summary>
		/// Builds the rows for one session: a group-level job, a job per client, and the save sets
		/// under each client. A client row is emitted only when the client did not succeed and none
		/// of its save sets are non-succeeded. The group row is emitted only when no client failed
		/// and the group status is not "completed". A blank client name throws.
		/// </summary>
		private IEnumerable<NSRSaveSet> GetNsrSaveSets(NSRSaveGroup session)
		{
			NSRSaveSet groupJob = CreateDefaultJob(session, Server, session.Messages.Keys);
			// Lower-cased so the comparisons with "aborted" and "completed" below match whatever
			// case the log used.
			groupJob.Status = session.Status.ToLowerInvariant();
			bool hasFailedClient = false;
			foreach (NsrClient client in session.Clients.Values)
			{
				bool hasFailedSaveSet = false;
				NSRSaveSet clientJob = CreateDefaultJob(session, client.Name, client.Messages);
				clientJob.Status = (client.Status ?? "").ToLowerInvariant();
				if (clientJob.Status == "" || clientJob.Status.StartsWith("succeeded", StringComparison.OrdinalIgnoreCase))
				{
					// An empty status or any text beginning with "succeeded", e.g. "succeeded with
					// warning(s)", becomes plain "succeeded".
					clientJob.Status = "succeeded";
				}
				else if (clientJob.Status == "failed" && groupJob.Status == "aborted")
				{
					// A client failure inside an aborted group is reported as "aborted".
					clientJob.Status = groupJob.Status;
				}
				if (clientJob.Status != "succeeded")
				{
					// Any status other than "succeeded", including "aborted", counts as a failed
					// client and suppresses the group row.
					hasFailedClient = true;
				}
				foreach (var sss in client.SaveSets.Values)
				{
					foreach (var ss in sss.Values)
					{
						// If all is successful, it is not informational, don't display.
						if (ss.Status == "succeeded" && String.Compare(ss.SaveSetName, "All", StringComparison.OrdinalIgnoreCase) == 0)
						{
							continue;
						}
						// A null status, left when no banner was seen, also counts as not
						// succeeded.
						if (ss.Status != "succeeded")
						{
							hasFailedSaveSet = true;
						}
						// These fields are copied here, at output time, so each save set gets the
						// group name, start time and server the session holds once it has been
						// filed.
						ss.ClientName = client.Name;
						ss.GroupName = session.GroupName;
						ss.ActionStartTime = session.LastStartTime;
						ss.ServerName = session.ServerName;
						ss.Source = "savegrp";
						ss.Level = ss.Level ?? "unknown";
						ss.Output = String.Join("\n", ss.Messages.ToArray());
						// The test is on the client job, whose name is client.Name, so a blank
						// client name throws at that client's first emitted save set, through
						// AddRange into the caller of GetNsrSaveGroups.
						if(String.IsNullOrWhiteSpace(clientJob.ClientName))
						{
							throw new Exception("Invalid client name, cannot be null or blank.");
						}
						yield return ss;
					}
				}
				// If we have failed/aborted client with no normal savesets and no failed ones then emit the client as well.
				if (clientJob.Status != "succeeded" && !hasFailedSaveSet)
				{
					clientJob.Output = String.Join("\n", clientJob.Messages.ToArray());
					if(String.IsNullOrWhiteSpace(clientJob.ClientName))
					{
						throw new Exception("Invalid client name, cannot be null or blank.");
					}
					yield return clientJob;
				}
			}
			// If no failures and have a group status, emit group; otherwise, don't bother.
			if (!hasFailedClient && groupJob.Status != "completed")
			{
				groupJob.Output = String.Join("\n", groupJob.Messages.ToArray());
				// The group row's client is the Server passed to CreateDefaultJob, which is blank
				// only when no row set it; "unknown" stands in rather than throwing.
				if (String.IsNullOrWhiteSpace(groupJob.ClientName))
					groupJob.ClientName = "unknown";
				yield return groupJob;
			}
			// If the group completed, derive its status from the clients.
			if (groupJob.Status == "completed")
			{
				// Runs only once the enumeration has reached the end, e.g. through AddRange. Any
				// non-succeeded client makes the group "failed".
				session.Status = hasFailedClient ? "failed" : "succeeded";
			}
		}

		#endregion // Constructor

		/// <summary>
		/// Placeholder row with "unknown" save-set name, status and level, taking group, server,
		/// start time and position from the session and carrying the given messages.
		/// </summary>
		private NSRSaveSet CreateDefaultJob(NSRSaveGroup s, string clientName, IEnumerable<string> messages)
		{
			NSRSaveSet j = new Networker.NSRSaveSet
			{
				ClientName = clientName,
				SaveSetName = "unknown",
				Status = "unknown",
				Source = "savegrp",
				GroupName = s.GroupName,
				ServerName = s.ServerName,
				SaveType = "save",
				Level = "unknown",
				ActionStartTime = s.LastStartTime,
				LineNumber = s.LineNumber,
				CharPosition = s.CharPosition,
			};
			j.AddMessages(messages);
			return j;
		}

		/// <summary>
		/// Returns true only the first time a given text is recorded for a given date; repeating
		/// the same pair returns false.
		/// </summary>
		private bool AddServerMessage(string msg, DateTime date)
		{
			TimeLogger.LogDebug("NetWorker: Server event: {0} {1}", date, msg);
			if (!ServerMessages.ContainsKey(msg))
				ServerMessages[msg] = new HashSet<DateTime>();
			return ServerMessages[msg].Add(date);
		}
		
		#region Parse Methods
		/// <summary>
		/// Trims spaces, asterisks, colons and line breaks, splits on spaces and keeps the longest
		/// word. On a tie the first word wins because OrderByDescending is stable. E.g. "* host1
		/// ab:" gives "host1". Whitespace-only input gives "", not null.
		/// </summary>
		private string CleanupClientName(string clientName)
		{
			return clientName.Trim(new[] { ' ', '*', ':', '\r', '\n' }).Split(new[] { ' ' })
				.OrderByDescending(word => word.Length)
				.FirstOrDefault();
		}

		/// <summary>
		/// Normalizes a client/target pair in place. Trace for client "c" and target "index": the
		/// target becomes "index:c", the split yields ["index", "c"], and client becomes Server. A
		/// target "c:index" also ends as Server with "index:c". A target prefixed with its own
		/// client, e.g. "hostA:/data" for "hostA", loses the prefix. The probe substitutions then
		/// use the normalized pair as keys, and "MSSQL" (any case) gets a trailing colon.
		/// </summary>
		private void GetClientAndTarget(ref string clientName, ref string targetName)
		{
			clientName = CleanupClientName(clientName);
			targetName = targetName.Trim(new[] { ' ', '*', ':', '\r', '\n' });

			// Fix up target names
			if (targetName == "index")
			{
				targetName += ":" + clientName;
			}

			// Extracting client name from target name; e.g. client:target
			string[] targetInfo = targetName.Split(new[] { ':' });
			// Only a target with exactly one colon is split into client and target parts.
			if (targetInfo.Length == 2)
			{
				// Remove index because we never get results initiated from the client and it'll cause a duplicate
				if (targetInfo.Contains("index"))
				{
					clientName = Server;
					if (targetInfo[1] == "index")
					{
						targetName = "index:" + targetInfo[0];
					}
				}
				else
				{
					if (String.Compare(targetInfo[0], clientName, true) == 0)
					{
						TimeLogger.LogDebug("NetWorker: client: {0}, target: {1}. Redundant client name detected. New target name: {2}", clientName, targetName, targetInfo[1]);
						targetName = targetInfo[1];
					}
				}
			}
			// A hit in the table filled by ParseSubstClientMsg moves the save set to the client
			// the probe named as the owner.
			if (session.SubstClient.ContainsKey(clientName) && session.SubstClient[clientName].ContainsKey(targetName))
			{
				clientName = session.SubstClient[clientName][targetName];
			}
			
			if (String.Compare(targetName, "MSSQL", true) == 0)
			{
				targetName += ":";
			}


			
		}

		/// <summary>
		/// Records that a probed path belongs to another client as SubstClient[srcclient][target] =
		/// destclient. A later line for the same pair overwrites the destination.
		/// GetClientAndTarget and GetClientCheckSubst read this table.
		/// </summary>
		[ParseMethod(NSRSaveGroup.READY_FOR_STATUS,
			@"[^:]+:Probe .+ path (?<target>.+?) by default belongs to client (?<destclient>.+?) and NOT client (?<srcclient>.+)!")]
		private void ParseSubstClientMsg(Match m, string msg)
		{
			var srcclient = m.Groups["srcclient"].Value.Trim(new[] { ' ', '*', '\r', '\n' });
			var destclient = m.Groups["destclient"].Value.Trim(new[] { ' ', '*', '\r', '\n' });
			var target = m.Groups["target"].Value.Trim(new[] { ' ', '*', '\r', '\n' });
			if (!session.SubstClient.ContainsKey(srcclient))
			{
				session.SubstClient[srcclient] = new Dictionary<string, string>();
			}
			session.SubstClient[srcclient][target] = destclient;
		}

		/// <summary>
		/// Sets one status on every client in a comma-separated list, creating clients as needed;
		/// empty entries, e.g. from a trailing comma, are skipped. The first pattern stops the
		/// status at a period, the second takes the rest of the line. ParseClientStatus also calls
		/// this with its own match.
		/// </summary>
		[ParseMethod(NSRSaveGroup.READY_FOR_STATUS,
			@":Probe savefs (?<client>[^:]+?): (?<status>[^\.]+)",
			@"^\s+savefs (?<client>[^:]+?): (?<status>.+)")]
		private void ParseClientStatusProbe(Match m, string msg)
		{
			string status = m.Groups["status"].Value.Trim().ToLowerInvariant();
			string[] clients = m.Groups["client"].Value.Trim(new[] { ' ', '*', ':', '\r', '\n' }).Split(new[] { ',' });
			// Points the session at this line, so the group rows get the position of its last
			// client-status line.
			session.SetPosition(LineNumber, CharPosition);
			foreach (string clientName in clients)
			{
				if (String.IsNullOrEmpty(clientName))
					continue;
				session.ObtainClient(clientName, msg, MessageDate, LineNumber, CharPosition).Status = status;
			}
		}

		/// <summary>
		/// Registers each listed client, then keeps the earliest parsed start time for the session.
		/// A time that fails both date formats is logged and ignored, but the clients stay
		/// registered.
		/// </summary>
		[ParseMethod(NSRSaveGroup.READY_FOR_STATUS,
			@"^[\s\*]*(?<client>[^:]+?):MEDI.*:Start time:(?<time>.+)")]
		private void ParseClientForMediTech(Match m, string msg)
		{
			string[] clients = m.Groups["client"].Value.Trim(new[] { ' ', '*', ':', '\r', '\n' }).Split(new[] { ',' });
			foreach (string clientName in clients)
			{
				if (String.IsNullOrEmpty(clientName))
					continue;
				session.ObtainClient(clientName, msg, MessageDate, LineNumber, CharPosition);
			}
			DateTime dt;
			if (!tryParseDate(m.Groups["time"].Value, out dt))
			{
				TimeLogger.LogDebug("NetWorker: Failed to extract savegroup time from message: {0}", msg);
				return;
			}
			// MinValue marks "not yet set". Otherwise only an earlier time replaces it: starts of
			// 10:05 then 10:00 leave 10:00.
			if (session.LastStartTime == DateTime.MinValue || session.LastStartTime > dt)
			{
				session.LastStartTime = dt;
			}
		}

		// Capture group name given plugin name and target.
		[ParseMethod(NSRSaveGroup.READY_FOR_STATUS,
			@"^[\s\*]*(?<client>[^:]+?):MEDI.*: Coherency Group ""(?<grpname>.+)"" contains.*")]
		private void ParseGroupForMediTech(Match m, string msg)
		{
			// ParseEndTimeForMediTech keeps this group name, and only falls back to
			// "MEDI:<target>" when none was captured.
			session.GroupName = m.Groups["grpname"].Value.Trim();
		}

		// Capture client state for this plugin 
		[ParseMethod(NSRSaveGroup.READY_FOR_STATUS,
			@"^[\s\*]*(?<client>[^:]+?):MEDI.*: Backup operation failed with errors.  No savetime was sent.")]
		private void ParseStatusFailedForMediTech(Match m, string msg)
		{
			// A failed MEDI backup marks both the client and the whole session "failed".
			string clientName = CleanupClientName(m.Groups["client"].Value);
			session.ObtainClient(clientName, msg, MessageDate, LineNumber, CharPosition).Status = "failed";
			session.Status = "failed";
		}

		/// <summary>
		/// Marks both the client and the session "succeeded". Whichever of this and the failure
		/// line comes last sets the session status.
		/// </summary>
		[ParseMethod(NSRSaveGroup.READY_FOR_STATUS,
			@"^[\s\*]*(?<client>[^:]+?):MEDI.*: Backup operation finished with success.")]
		private void ParseStatusSuccessForMediTech(Match m, string msg)
		{
			string clientName = CleanupClientName(m.Groups["client"].Value);
			session.ObtainClient(clientName, msg, MessageDate, LineNumber, CharPosition).Status = "succeeded";
			session.Status = "succeeded";
		}

		// Set start and end times and duration here for direct messages of the form: took 0 hour(s) 2 minute(s) 7 second(s)
		[ParseMethod(NSRSaveGroup.READY_FOR_STATUS,
			@"^[\s\*]*(?<client>[^:]+?):MEDI:.*took\s+(?<hours>\d+) hour\(s\)\s+(?<minutes>\d+) minute\(s\)\s+(?<seconds>\d+) second\(s\)")]
		private void ParseDurationForMediTech(Match m, string msg)
		{
			// Builds "h:m:s" for TimeSpanExtensions.TryParse; "took 0 hour(s) 2 minute(s) 7
			// second(s)" passes "0:2:7".
			TimeSpan duration;
			bool parsed = TimeSpanExtensions.TryParse(m.Groups["hours"].Value.Trim() + ":" + m.Groups["minutes"].Value.Trim() + ":" + m.Groups["seconds"].Value.Trim(), out duration);
			if (parsed)
			{
				session.Duration = duration;
			}
			// With no start time there is nothing to add the duration to. Duration is still kept
			// for ParseEndTimeForMediTech.
			if (session.LastStartTime == DateTime.MinValue)
			{
				return;
			}
			if (parsed)
			{
				session.LastEndTime = session.LastStartTime + duration;
			}
			else
			{
				session.LastEndTime = session.LastStartTime;
			}
		}

		// Capture endtime for MEDI agent. The regex must capture the group name to be function the default target name.
		[ParseMethod(NSRSaveGroup.READY_FOR_STATUS,
			@"^[\s\*]*(?<client>[^:]+?):(?<plugin>MEDI):(?<target>[\w\-]+)\s*completed savetime=(?<endtime>\d+)")]
		private void ParseEndTimeForMediTech(Match m, string msg)
		{
			// If we didn't end up collecting grpname earlier, set it now.
			if (String.IsNullOrEmpty(session.GroupName))
			{
				session.GroupName = m.Groups["plugin"].Value + ":" + m.Groups["target"].Value;
			}
			long savetime = Convert.ToInt64(m.Groups["endtime"].Value);
			// The savetime is counted in seconds from the 1970 epoch in UTC. For
			// example, savetime=86400 is one day after that epoch.
			DateTime convertedSaveTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			// The result is UTC with Kind Unspecified, the same form tryParseDate returns, so the
			// times stay comparable.
			convertedSaveTime = convertedSaveTime.AddSeconds((double)savetime);
			session.LastEndTime = convertedSaveTime;
			if (session.LastStartTime == DateTime.MinValue)
			{
				session.LastStartTime = session.LastEndTime.Value;
			}
			var duration = session.Duration;
			// Start is always recomputed as end minus Duration, overriding the earliest start
			// chosen by ParseClientForMediTech. E.g. an end of 10:02:07 with a Duration of 2
			// minutes 7 seconds gives a start of 10:00:00.
			session.LastStartTime = session.LastEndTime.Value - duration;
		}


		/// <summary>
		/// Records the numeric save-set ID from a session-established line against the normalized
		/// client and target; a MEDI match gets "MEDI:" put before the target.
		/// </summary>
		[ParseMethod(NSRSaveGroup.READY_FOR_STATUS,
			@"^[\s\*]*(?<client>[^:]+?):(?<plugin>MEDI):(?<target>[\w\-]+) .*Successfully established DDCL session for save-set ID '(?<savesetId>\d+)'.*",
			@"^[\s\*]*(?<client>[^:]+?):(?<target>.+?)(\d+):save: Successfully established DDCL session for save-set ID '(?<savesetId>\d+)'.*",
			@"^(?<client>[^:]+?):\s*?(?<target>.+?) .*Successfully established DFA session with adv_file device for save-set ID '(?<savesetId>\d+)'.*"
			)]
		private void ParseSaveSetId(Match m, string msg)
		{
			string clientName = m.Groups["client"].Value;
			string targetName = m.Groups["target"].Value;
			// May need to look up plugin name in a mapping table?
			if (!String.IsNullOrEmpty(m.Groups["plugin"].Value))
			{
				targetName = m.Groups["plugin"].Value + ":" + targetName;
			}
			GetClientAndTarget(ref clientName, ref targetName);
			var ss = session.ObtainClient(clientName, msg, MessageDate, LineNumber, CharPosition).ObtainSaveSet(targetName);
			ss.SaveSetId = m.Groups["savesetId"].Value;
			ss.SetPosition(LineNumber, CharPosition);
			// The same line then goes through the generic save-set handler, which adds it as a
			// message, may apply SaveSetStatus, reads any savetime and flushes cached warnings.
			ParseSaveSetMessageDefault(m, msg);
		}

		/// <summary>
		/// Summary lines carrying level, size, duration and file count for several backup types. Of
		/// those groups only level is stored; the status comes from the latest banner.
		/// ParseSaveSetMessageDefault then handles the line as well.
		/// </summary>
		[ParseMethod(NSRSaveGroup.READY_FOR_STATUS,
			// Oracle support in Tectia 
			@"^(?<client>[^:]+?):\s*?(?<message>Oracle Backup: (?<target>.*?)level=(?<level>[^,]+?),\s*(?<size>[0-9,\.]+?)\s+(?<units>[K|M|G|T|P|E]?B) (?<duration>[0-9:]+)\s+(?<filecount>\d+) file.*)",
			@"^(?<client>[^:]+?):\s*?(?<message>(?<target>DISK\$\S+)\s+level=(?<level>[^,]+?),\s*(?<size>[0-9,\.]+)\s+(?<units>[K|M|G|T|P|E]?B)\s+(?<duration>[0-9:]+)\s+(?<filecount>\d+) file.*)",
			@"^(?<client>[^:]+?):\s*?(?<target>MSEXCH:[^ :]*)(?<message>.*? (MSEXCH:[^ ]*) (?<size>[0-9,\.]+)\s+(?<units>[K|M|G|T|P|E]?B)\s+(?<duration>[0-9:]+)\s+(?<filecount>\d+) file.*)",
			@"^(?<client>[^:]+?):\s*?(?<target>MSEXCH:[^ :]*)(?<message>.*?Legato Backup Level: (?<level>[^\)]+).*)",
			@"^(?<client>[^:]+?):\s*?(?<target>NOTES:.*?)(?<message>nsrnotesv:.*?Files?:\s*(?<filecount>[0-9,\.]+?)\s+Skipped:.*?Size:\s*(?<filesize>[0-9,\.]+)\s*?(?<units>[K|M|G|T|P|E]?B|).*)",
			@"^(?<client>[^:]+?):\s*?(?<message>NOTES:.*?(?<target>notes_browselist) size (?<filesize>[0-9,\.]+?)\s+(?<units>[K|M|G|T|P|E]?B),\s+(?<filecount>[0-9,\.]+) file.*?, took\s+(?<minutes>\d+) min\s+(?<seconds>\d+) sec.*)",
			@"^[\s\*]*(?<client>[^:]+?):(?<plugin>MEDI):(?<target>[\w\-]+) .*save:.+?(?<message>level=(?<level>[^,]+?),\s*(?<size>[0-9,\.]+)\s+(?<units>[K|M|G|T|P|E]?B)\s+(?<duration>[0-9:]+)\s+(?<filecount>\d+) file.*)",
			@"^(?<client>[^:]+?):\s*?(?<target>.+?)(?<message>level=(?<level>[^,]+?),\s*(?<size>[0-9,\.]+)\s+(?<units>[K|M|G|T|P|E]?B)\s+(?<duration>[0-9:]+)\s+(?<filecount>\d+) file.*)"
			)]
		private void ParseSaveSetStatus(Match m, string msg)
		{
			string clientName = m.Groups["client"].Value;
			string targetName = m.Groups["target"].Value;
			// May need to look up plugin name in a mapping table?
			if (!String.IsNullOrEmpty(m.Groups["plugin"].Value))
			{
				targetName = m.Groups["plugin"].Value + ":" + targetName;
			}
			GetClientAndTarget(ref clientName, ref targetName);
			var ss = session.ObtainClient(clientName, msg, MessageDate, LineNumber, CharPosition).ObtainSaveSet(targetName);
			ss.Level = m.Groups["level"].Value;
			// SaveSetStatus is whatever the last "--- ... Save Sets ---" banner set, or null if
			// none was seen.
			ss.Status = SaveSetStatus;
			ss.SetPosition(LineNumber, CharPosition);
			ParseSaveSetMessageDefault(m, msg);
		}

		// These jobs are sometimes still marked as unknown at the end of the parse, need to compare them to existing status.
		[ParseMethod(NSRSaveGroup.PARSE_IN_ANY_STATE,
			@"(?<message>.*(Enterprise Backup|NetWorker) savegroup( failure)?: \((?<event>[^)]+)\) (Group )?(?<grpname>.+?)(?<status>completed(?!/)|aborted|completed/aborted).*)",
			@"^(?<message>(?<grpname>.*) (?<status>completed|aborted), Total \d+ client.*)")]
		private void ParseGroupCompleted(Match m, string msg)
		{
			// The state change comes first and commits the session if the parser was in
			// READY_FOR_STATUS. For a real completion line, a session that still has a group name
			// is committed as well. Group name and status from this line then go on the current
			// session, a fresh one whenever CommitSession replaced it. E.g. "NetWorker savegroup:
			// (notice) Daily completed, Total 3 client(s)" gives group "Daily" and status
			// "completed".
			ParserState = NSRSaveGroup.READY_FOR_SESSION;

			// savegrp is already running for group <name>. Please wait until it completes or use savegrp -c to reset before starting another savegrp session.
			// This causes <name> = default means it attempts to start savegrp on the client line
			if (!msg.Contains("savegrp is already running") && !msg.Contains("savegroup is already running"))
			{
				if (!String.IsNullOrEmpty(session.GroupName))
				{
					session.Complete();
					CommitSession();
				}

				session.GroupName = m.Groups["grpname"].Value.Trim();
				// A session already marked "aborted" keeps that status.
				if (session.Status != "aborted")
				{
					string status = m.Groups["status"].Value.ToLowerInvariant();
					// The status is kept as it is. A "completed" group later takes its status
					// from its clients.
					session.Status = status;
				}
				session.SetPosition(LineNumber, CharPosition);
				session.AddMessage(msg, MessageDate);
			}
		}

		// These jobs are sometimes still marked as unknown at the end of the parse, need to compare them to existing status.
		[ParseMethod(NSRSaveGroup.PARSE_IN_ANY_STATE,
			@"^[\s\*]*(?<message>(Enterprise Backup|NetWorker) savegroup: \((?<event>[^)]+)\) (?<status>starting) (?<grpname>.+?)\(with\s+\d+\s+client.*)",
			@"^[\s\*]*(Enterprise Backup|NetWorker) savegroup: \((?<event>[^)]+)\)\s*(?<grpname>.+?) is being (?<status>aborted)",
			@"^[\s\*]*(?<message>(Enterprise Backup|NetWorker) savegroup: \((?<event>[^)]+)\)\s*(?<grpname>.+?) running on (?<target>.+))",
			@"^[\s\*]*(?<message>(Enterprise Backup|NetWorker) savegroup:.*?saveset (?<target>.+?) on host\s+(?<client>[^ ]+).*)",
			@"^[\s\*]*(Enterprise Backup|NetWorker) savegroup:\s+\([^\)]*\)\s+(?<client>[^ :]+):(?!\\)(?<target>.+?)(?<!index):(?!\\)\s*(?<message>.*)")]
		private void ParseGroupStarted(Match m, string msg)
		{
			// Start, abort-in-progress, running-on and per-saveset savegroup lines take no fields.
			// They only return the parser to READY_FOR_SESSION, which commits a session that was
			// in READY_FOR_STATUS.
			ParserState = NSRSaveGroup.READY_FOR_SESSION;
		}

		/// <summary>
		/// Each banner switches to READY_FOR_STATUS, which does not commit, and sets SaveSetStatus
		/// for the save-set handlers until the next banner: Successful, Cloned and Previously
		/// Completed map to "succeeded"; Unsuccessful and Never Started map to "failed".
		/// </summary>
		[ParseMethod(NSRSaveGroup.PARSE_IN_ANY_STATE,
			@"--- (?<status>Successful|Unsuccessful|Never Started|Cloned|Previously Completed) Save Sets ---")]
		private void ParseSaveSets(Match m, string msg)
		{
			ParserState = NSRSaveGroup.READY_FOR_STATUS;
			// Warnings cached before the banner belong to no save set in this list, so they are
			// cleared.
			session.CachedWarnings.Clear();

			string status = m.Groups["status"].Value.ToLowerInvariant();
			switch(status)
			{
				case "successful":
				case "cloned":
				case "previously completed":
					SaveSetStatus = "succeeded";
					break;
				case "unsuccessful":
				case "never started":
					SaveSetStatus = "failed";
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// "succeeded...: hosts" and "failed: hosts" lines have the same client and status groups
		/// as the probe patterns, so the probe handler sets each client's status.
		/// </summary>
		[ParseMethod(NSRSaveGroup.PARSE_IN_ANY_STATE,
			@"^[\s\*]*(?<status>succeeded.*?): (?<client>.+)",
			@"^[\s\*]*(?<status>failed): (?<client>.+)")]
		private void ParseClientStatus(Match m, string msg)
		{
			ParseClientStatusProbe(m, msg);
			// The statuses are set before the state change, so they land on the session that this
			// change may commit.
			ParserState = NSRSaveGroup.READY_FOR_SESSION;
		}

		// During catch-all states, such as job warnings in index backups after the job has officially ended, the parser should check for non-important messages it may encounter and never change its state.
		// These events include checking start time, which is also checked in READY_FOR_SESSION and PARSE_IN_ANY_STATE because are not necessarily available in those states.
		[ParseMethod(NSRSaveGroup.PARSE_IN_ANY_STATE,
			@"^[\s\*]*(?<type>restart|start|end) time:(?<time>.+)")]
		private void ParseSaveGroupTime(Match m, string msg)
		{
			// The state change happens before the time is read. A time line that follows a
			// save-set list therefore commits the previous session, and the time goes on the
			// session that replaced it.
			ParserState = NSRSaveGroup.READY_FOR_SESSION;

            // Only the day-without-leading-zero format is tried here. A failure is logged and the
            // line is not added to the session.
            if (!DateTime.TryParseExact(m.Groups["time"].Value, "ddd MMM d HH:mm:ss yyyy", CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out var dt))
            {
                TimeLogger.LogDebug("NetWorker: Failed to extract savegroup time from message: {0}", msg);
                return;
            }

            // Convert to UTC, then strip the Kind so downstream code treats it as a UTC-aligned
            // DateTime (no further timezone conversions happen after this point in the pipeline).
			DateTime convertedTime = TimeZoneInfo.ConvertTimeToUtc(dt, NsrRep.ServerZone);
            dt = new DateTime(convertedTime.Ticks, DateTimeKind.Unspecified);

            switch (m.Groups["type"].Value.ToLowerInvariant())
			{
				case "restart":
				case "start":
					// Start keeps the earliest value. End falls back to this row's date when
					// unset, then to the start when that date is MinValue, and is never left
					// before the start: start 10:00 with a row date of 09:58 gives end 10:00.
					if (session.LastStartTime == DateTime.MinValue || session.LastStartTime > dt)
					{
						session.LastStartTime = dt;
					}
					session.LastEndTime = session.LastEndTime ?? MessageDate;
					if (session.LastEndTime == DateTime.MinValue)
					{
						session.LastEndTime = session.LastStartTime;
					}
					if (session.LastEndTime < session.LastStartTime)
					{
						session.LastEndTime = session.LastStartTime;
					}
					break;
				case "end":
					// An end line overwrites whatever end time an earlier line set.
					session.LastEndTime = dt;
					break;
				default:
					break;
			}
			session.AddMessage(msg, MessageDate);
		}

		/// <summary>
		/// The same handler serves "saveset client:target:" lines in any state and many
		/// client:target forms in READY_FOR_STATUS. After normalizing, a target equal to the client
		/// or named "probe" or "savefs" is treated as a client line. Anything else becomes a save
		/// set that collects the line, its position, any savetime and the cached warnings.
		/// </summary>
		[ParseMethod(NSRSaveGroup.PARSE_IN_ANY_STATE,
			@"^[\s\*]*saveset (?<client>[^:]+):(?<target>.+?):(?!\\|index|bootstrap)(?<message>.*)")]
		[ParseMethod(NSRSaveGroup.READY_FOR_STATUS,
			@"^(?<client>[^:]+?):\s*?(?<target>VSS[^:]*?:\\|SYSTEM DB:\\|SYSTEM FILES:\\|SYSTEM STATE:\\|ASR:\\|bootstrap|SYS|DATABASE|DATA|OPINIONS|all|savefs|index|index:[^ ]*?|[^ :]+#(database|archive))[\s:]+\s*(?<message>.*)",
			@"^(?<client>[^:]+?):(?<target>.+?)(?<message>\d+:nsrndmp_save: .*)",
			@"^[\s\*]*(?<client>[^:]+?):(?<plugin>MEDI):(?<target>[\w\-]+) .*NetWorker Module for MEDITECH$",
			@"^[\s\*]*(?<client>[^:]+?):(?<plugin>MEDI):(?<target>[\w\-]+).*save: .*",
			@"^(?<client>[^:]+?):(?<target>.+?)(?<message>(\d+:)?save(\.NLM)?: .*)",
			@"^(?<client>[^:]+?):(?<target>.+?)(?<message>([\d\-]+)\s+odmget\s*:.*)",
			@"^(?<client>[^:]+?):(?<target>.+?):(?!\\)\s*(?<message>No full backups of this save set.*)",
			@"^(?<message>(?<client>[^:]+?):(?<plugin>MEDI):(?<target>.+?) Termination .*Aborted$)",
			@"^(?<message>(?<client>[^:]+?):(?<target>.+?) Termination .*Aborted$)",
			@"^(?<message>(?<client>[^:]+?):(?<target>.+?)aborted$)",
			@"^(?<client>[^:]+?):(?<target>.+?)(?<message>\d+\s+retr(y|ies) attempt.*)",
			@"^(?<client>[^:]+?):(?<target>.+?)(?<message>Hardware time out.*)",
			@"^[\s\*]*savegrp:\s*(?<client>.+?):(?!\\)(?<target>.+)(?<message>(index|save) was never started.*)",
			@"^(?<client>[^:]+):(?<target>.+?) (?<message>savegrp: suppressed.*)",
			@"^(?<client>[^:]+?):(?<target>.+?) (?<message>NetWorker\s*: .*)",
			@"^(?<client>[^:]+?):(?<target>[A-Z_]+:\\) (?<message>.*)",
			@"^(?<client>[^:]+?):(?<target>/[a-z0-9/_]*):? (?<message>.*)")]
		private void ParseSaveSetMessageDefault(Match m, string msg)
		{
			string clientName = m.Groups["client"].Value;
			string targetName = m.Groups["target"].Value;
			string pluginName = m.Groups["plugin"].Value;
			// If we have a plugin name, prepend it to the target name.
			if (!String.IsNullOrEmpty(pluginName))
			{
				targetName = pluginName + ":" + targetName;
			}
			GetClientAndTarget(ref clientName, ref targetName);

			// Handle clientname parsing before else
			if (String.Compare(clientName, targetName, true) == 0)
			{
				ParseClientMessageDefault(m, msg);
			}
			else if (targetName.ToLower() == "probe" || targetName.ToLower() == "savefs")
			{
				ParseClientMessageDefault(m, msg);
			}
			else
			{
				var ss = session.ObtainClient(clientName, msg, MessageDate, LineNumber, CharPosition).ObtainSaveSet(targetName);
				ss.AddMessage(msg);
				if (ParserState == NSRSaveGroup.READY_FOR_STATUS)
				{
					// Status is taken from the banner only in READY_FOR_STATUS; lines matched in
					// other states leave the save set's status as it was.
					ss.Status = SaveSetStatus;
				}
				ss.SetPosition(LineNumber, CharPosition);
				// Uses the shared SaveTimeEquals pattern; only a non-blank savetime group reaches
				// SetSaveTime.
				var m2 = ParserConstants.SaveTimeEquals.Match(msg);
				if (m2.Success)
				{
					// 19-May-2015: EMC/Networker occasionally represents in-progress SaveTime as 0 in messages with status not completed
					// update SaveTime only if it is positive
					var saveTime = m2.Groups["savetime"].Value;
					if (!String.IsNullOrWhiteSpace(saveTime))
						ss.SetSaveTime(saveTime);
				}
				// Cached warnings attach to the first save set named after them, and the cache is
				// then emptied.
				FlushWarnings(ss);
			}
		}

		/// <summary>
		/// "&lt;WARNING&gt;:" and "&lt;ERROR&gt;:" lines are cached with the row date, trimmed of
		/// spaces and asterisks, until a save-set line flushes them or a state change drops them.
		/// </summary>
		[ParseMethod(NSRSaveGroup.READY_FOR_STATUS,
			@"<(WARNING|ERROR)>\s*:.*")]
		private void ParseWarningMsg(Match m, string msg)
		{
			session.CachedWarnings.Add(new KeyValuePair<DateTime, string>(MessageDate, msg.Trim(new[] { ' ', '*' })));
		}

		/// <summary>
		/// Only makes sure the client exists, passing this line and its position to ObtainClient.
		/// ParseSaveSetMessageDefault also calls this, and the client group of whatever match it
		/// holds is the one used.
		/// </summary>
		[ParseMethod(NSRSaveGroup.READY_FOR_STATUS,
			@"^\s*(?<message>SAVEFS\.NLM (?<client>.+?): failed\.)")]
		private void ParseClientMessageDefault(Match m, string msg)
		{
			string clientName = CleanupClientName(m.Groups["client"].Value);
			session.ObtainClient(clientName, msg, MessageDate, LineNumber, CharPosition);
		}

		/// <summary>
		/// Fallback for any "client:text" line in READY_FOR_STATUS. The client name goes through
		/// the probe substitutions and then the repository's client map for the group. The line is
		/// given to the first save set whose name occurs in the text, or to the client itself.
		/// </summary>
		[ParseMethod(NSRSaveGroup.READY_FOR_STATUS,
			@"^(?<client>[^:]+?):(?<message>.+)")]
		private void ParseSaveSetMessageGeneric(Match m, string msg)
		{
			NSRClientInfo extendedInfo = null;
			var clientName = CleanupClientName(m.Groups["client"].Value);
			// May switch to the substituted client and create its save set for the target found in
			// the line.
			clientName = GetClientCheckSubst(clientName, msg);

			// Client name is to be replaced
			if (!String.IsNullOrEmpty(session.GroupName) &&
				NsrRep.ClientMap.ContainsKey(session.GroupName) &&
				NsrRep.ClientMap[session.GroupName].ContainsKey(clientName))
			{
				extendedInfo = NsrRep.ClientMap[session.GroupName][clientName];
				clientName = extendedInfo.ClientName;
			} 
			// The lookup in session.Clients below uses the lower-cased name.
			clientName = clientName.ToLowerInvariant();
			// Sometimes there are additional messages after clients have completed, just ignore them
			if (!session.Clients.ContainsKey(clientName))
			{
				// A client this session does not know is not added. The line goes back through
				// ParseMessageState in READY_FOR_SESSION so the session-level patterns can take
				// it.
				ParseMessageState(NSRSaveGroup.READY_FOR_SESSION, msg);
				return;
			}
			string MSG = m.Groups["message"].Value.Trim(new[] { ' ', '*', '\r', '\n' });
			if (String.IsNullOrEmpty(MSG))
			{
                // Nothing to parse so just ignore this message
                return;
			}
			NsrClient client = session.Clients[clientName];

			IEnumerable<string> saveSetNames = client.SaveSets.Keys;
			if (extendedInfo != null)
			{
				// Union lists each name once and adds names known only from the client map;
				// ObtainSaveSet below creates those on a match.
				saveSetNames = saveSetNames.Union(extendedInfo.SaveSets);
			}
			foreach (string saveSetName in saveSetNames)
			{
				// Plain substring test and the first hit wins, so a text mentioning "/data/x"
				// matches a save set named "/data".
				if (MSG.Contains(saveSetName))
				{
					var ss = client.ObtainSaveSet(saveSetName);
					ss.AddMessage(msg);
					ss.Status = SaveSetStatus;
					ss.SetPosition(LineNumber, CharPosition);
					FlushWarnings(ss);

					return;
				}
			}
			// With no save-set name in the text, the line stays with the client and later becomes
			// the client row's output.
			client.AddMessage(msg, MessageDate,LineNumber,CharPosition);
		}

		/// <summary>
		/// A line starting with a single space and no asterisk continues the last cached warning.
		/// With nothing cached, it goes back through ParseMessageState in READY_FOR_SESSION.
		/// </summary>
		[ParseMethod(NSRSaveGroup.READY_FOR_STATUS,
			@"^ [^ \*].*")]
		private void ParseWarningContMsg(Match m, string msg)
		{
			if (session.CachedWarnings.Count > 0)
			{
				session.CachedWarnings.Add(new KeyValuePair<DateTime, string>(MessageDate, msg.Trim(new[] { ' ', '*' })));
			}
			else
			{
				ParseMessageState(NSRSaveGroup.READY_FOR_SESSION, msg);
			}
		}

		/// <summary>
		/// Session-wide lines return to READY_FOR_SESSION before being added. A line that ends a
		/// READY_FOR_STATUS section is therefore stored on the session that follows the commit
		/// whenever the commit replaced it.
		/// </summary>
		[ParseMethod(NSRSaveGroup.PARSE_IN_ANY_STATE,
			@"^[\s\*]*(Enterprise Backup|NetWorker) savegroup:",
			@"^[\s\*]*NetWorker write completion:",
			@"^[\s\*]*Networker index:",
			@"^[\s\*]*Networker (deleted )?media( request)?:",
			@"^ , at file \d+ record \d+")]
		private void ParseSaveGroupMessageDefault(Match m, string msg)
		{
			ParserState = NSRSaveGroup.READY_FOR_SESSION;
			session.AddMessage(msg, MessageDate);
		}

		/// <summary>
		/// Suppressed-output notices are kept on the session without any state change.
		/// </summary>
		[ParseMethod(NSRSaveGroup.PARSE_IN_ANY_STATE,
			@"^[ \*]*savegrp\s*: suppressed")]
		private void ParseSuppressOutputMessage(Match m, string msg)
		{
			if (session != null)
			{
				session.AddMessage(msg, MessageDate);
			}
		}
		#endregion // Parse Methods

		#region Private Methods
		/// <summary>
		/// Trims the name. If the client has probe substitutions, the first substituted target
		/// found in the line swaps in the owning client and makes sure it has that save set.
		/// Otherwise the trimmed name is returned.
		/// </summary>
		private string GetClientCheckSubst(string clientName, string msg)
		{
			clientName = clientName.Trim(new[] { ' ', '*', '\r', '\n' });
			if (session.SubstClient.ContainsKey(clientName))
			{
				foreach (string target in session.SubstClient[clientName].Keys)
				{
					if (msg.Contains(target))
					{
						clientName = session.SubstClient[clientName][target];
						session.ObtainClient(clientName, msg, MessageDate, LineNumber, CharPosition).ObtainSaveSet(target);
						break;
					}
				}
			}
			return clientName;
		}

		private void ParseJobDuration(BackupJob j, string strDuration)
		{
			// Calculate duration
			if (String.IsNullOrEmpty(strDuration))
			{
				return;
			}
			string[] delims = strDuration.Split(new[] { ':' });
			if (delims.Length != 3)
			{
				return;
			}
			int hh, mm, ss;
			if (!Int32.TryParse(delims[0], out hh) ||
				!Int32.TryParse(delims[1], out mm) ||
				!Int32.TryParse(delims[2], out ss))
			{
				return;
			}
			// "hh:mm:ss" becomes milliseconds: "01:02:03" gives (3600 + 120 + 3) * 1000 =
			// 3,723,000. Input that is not three integer parts leaves JobDuration unchanged.
			j.JobDuration = (hh * 60 * 60 + mm * 60 + ss) * 1000;
		}

		/// <summary>
		/// A message that is null, empty or only spaces and asterisks is logged and skipped. Others
		/// are classified by ErrorParser.ParseError and added as a BackupEvent dated with the
		/// current row's MessageDate.
		/// </summary>
		private void AddJobEvent(BackupJob j, string msg)
		{
			msg = (msg ?? "").Trim(new[] { ' ', '*' });

			if (string.IsNullOrEmpty(msg))
			{
				TimeLogger.LogDebug("NetWorker: skipping empty savegroup message at {0}", MessageDate);
				return;
			}

			long lErrorCount;
			long lErrorSet;
			string proprietaryCode;
			ErrorParser.ParseError(j, msg, out lErrorCount, out lErrorSet, out proprietaryCode);

			j.BackupEvent.Add(new BackupEvent
			{
				MessageText = msg,
				EventDate = MessageDate.ToSelrifenDate(),

				ErrorCount = lErrorCount,
				ErrorSet = lErrorSet,
				ProprietaryErrorCode = proprietaryCode,
			});
		}

		/// <summary>
		/// Joins cached lines into messages: each line starting with "&lt;WARNING&gt;" begins a new
		/// message, and any other line is appended with no separator. Cached "&lt;WARNING&gt;: a",
		/// "more", "&lt;WARNING&gt;: b" give "&lt;WARNING&gt;: amore" and "&lt;WARNING&gt;: b".
		/// </summary>
		private void FlushWarnings(NSRSaveSet j)
		{
			string msg = "";
			DateTime msgDt = DateTime.MinValue;
			foreach (var kvp in session.CachedWarnings)
			{
				if (kvp.Value.StartsWith("<WARNING>",StringComparison.OrdinalIgnoreCase) && !String.IsNullOrEmpty(msg))
				{
					j.AddMessage(msg);
					msg = "";
				}
				msg += kvp.Value;
				msgDt = kvp.Key;
			}
			// Adds the last message being built; AddMessage is called here even when nothing was
			// cached.
			j.AddMessage(msg);
			session.CachedWarnings.Clear();
		}
		
		/// <summary>
		/// Callers run session.Complete() first, because IsValidSession requires IsCompleted.
		/// LastSessionEndDate is raised before the range test, so discarded sessions also count
		/// toward the EndDate stop in GetMessages.
		/// </summary>
		private void CommitSession()
		{
			// A null LastEndTime makes this lifted comparison false, leaving LastSessionEndDate
			// unchanged.
			if(session.LastEndTime > LastSessionEndDate)
			{
				LastSessionEndDate = session.LastEndTime.Value;
			}
			// The window is half-open: a session ending exactly at EndDate is discarded, one
			// ending exactly at StartDate is kept. A MinValue end time is never discarded here.
			if (session.LastEndTime != DateTime.MinValue && (session.LastEndTime < StartDate || session.LastEndTime >= EndDate))
			{
				TimeLogger.LogDebug(
					"NetWorker: Discarding save group: {0}, started (GMT): {1}, ended (GMT): {2}, because it is not in the update date range.",
					session.GroupName,
					session.LastStartTime,
					session.LastEndTime);

				session = new NSRSaveGroup { Source = "savegrp" };
				return;
			}
			// Valid sessions are filed by group name and start time. A second "Daily" session
			// starting at the same time is merged into the first; one with another start time is
			// added beside it.
			if (IsValidSession(session))
			{
				Dictionary<DateTime, NSRSaveGroup> dictionary = null;
				NSRSaveGroup old = null;
				if (!sessions.TryGetValue(session.GroupName, out dictionary))
				{
					dictionary = new Dictionary<DateTime, NSRSaveGroup>();
					dictionary.Add(session.LastStartTime, session);
					sessions.Add(session.GroupName, dictionary);
				}
				else if (dictionary.TryGetValue(session.LastStartTime, out old))
				{
					TimeLogger.LogDebug("NetWorker: Duplicate group session detected, merging.");
					old.Merge(session);
				}
				else
				{
					dictionary.Add(session.LastStartTime, session);
				}
				session = new NSRSaveGroup { Source = "savegrp" };
			}
			else if (session.IsCompleted && String.IsNullOrEmpty(session.GroupName))
			{
				// A completed session with no group name is dropped. Any other invalid session
				// stays current and keeps collecting lines.
				session = new NSRSaveGroup { Source = "savegrp" };
			}
		}

		/// <summary>
		/// A valid session needs a start time and an end time other than MinValue, must be
		/// completed and must have a group name.
		/// </summary>
		private bool IsValidSession(NSRSaveGroup session)
		{
			return session != null && 
				session.LastStartTime != DateTime.MinValue && 
				session.LastEndTime != DateTime.MinValue && 
				session.IsCompleted &&
				!String.IsNullOrEmpty(session.GroupName);
		}

		// different messages have different date formats (e.g.: "Thu Sep 6" and "Thu Sep 06") and DateTime.TryParseExact can't parse both formats simultaneously (need to specify one format), so this trick was prepared. 
		private bool tryParseDate(string inputDate, out DateTime parsedDate)
		{
			// The two-digit day format is tried first. When both formats fail, false is returned
			// with parsedDate at its default.
			if (!DateTime.TryParseExact(inputDate, "ddd MMM dd HH:mm:ss yyyy",
						CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out parsedDate) &&
				!DateTime.TryParseExact(inputDate, "ddd MMM d HH:mm:ss yyyy",
						CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out parsedDate))
				return false;

			// The parsed wall-clock time is read as server-local in NsrRep.ServerZone, converted
			// to UTC and stored with Kind Unspecified, as ParseSaveGroupTime does.
			var convertedTime = TimeZoneInfo.ConvertTimeToUtc(parsedDate, NsrRep.ServerZone);
			parsedDate = new DateTime(convertedTime.Ticks, DateTimeKind.Unspecified);
			return true;
		}

		#endregion // Private Methods

	}
}
