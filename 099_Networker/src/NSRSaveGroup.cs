/*
 * Holds one save group session, mapped to main.nsr_save_group, while log text is parsed into it.
 * The parser obtains clients by name, records messages with their timestamps and stores the first
 * position of the session in the source. Client names are stripped of a leading count prefix and
 * keyed in lower case, so differently cased mentions share one NsrClient. Complete closes every
 * client and marks the group finished. Merge folds another session of the same group into this
 * one, combining clients and messages.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Selrifen.ManagedAPI;

namespace Networker
{
	[Table(Name="main.nsr_save_group")]
	public class NSRSaveGroup
	{
		// Save group log parser states (bits of SaveGroupParser.ParserState); methods of state 0 parse in any state.
		public const long PARSE_IN_ANY_STATE = 0;
		public const long READY_FOR_SESSION = 1;
		public const long READY_FOR_STATUS = 2;

        private IReadOnlyDictionary<string, NsrClient> _clientsReadOnly;

        /// <summary>
        /// The wrapper is created on first read and reused afterwards; its keys are the lower-cased
        /// client names used by ObtainClient.
        /// </summary>
        public IReadOnlyDictionary<string, NsrClient> Clients
        {
            get
            {
                if (_clientsReadOnly == null)
                {
                    _clientsReadOnly = new global::Common.ReadOnlyDictionaryWrapper<string, NsrClient>(_clients);
                }
                return _clientsReadOnly;
            }
        }

		private bool _isCompleted;
		/// <summary>
		/// Becomes true only through Complete and is never reset.
		/// </summary>
		public bool IsCompleted
		{
			get { return _isCompleted; }
		}

        public TimeSpan Duration;

		private string _groupName;
		private DateTime? _lastEndTime;
		private DateTime _lastStartTime;
		private string _serverName;
		private string _status;
		private string _source;
		private long? _lineNumber;
		private long? _charPosition;

		/// <summary>
		/// Matches an optional leading number or "n/m" pair, then whitespace, then the client name.
		/// "3/12 hostA" and "17 hostA" both give "hostA". A name with no leading whitespace, such
		/// as "hostA", does not match and is kept as is.
		/// </summary>
		private Regex clientNameRegEx = new Regex(@"^(([0-9]+/[0-9]+)|([0-9]+))?\s+(?<client>.+)$");

		private Dictionary<string, NsrClient> _clients = new Dictionary<string,NsrClient>();

		/// <summary>
		/// Keyed by trimmed message text; each value is the set of distinct timestamps at which
		/// that text was seen.
		/// </summary>
		public readonly Dictionary<string, HashSet<DateTime>> Messages = new Dictionary<string, HashSet<DateTime>>();
		public readonly Dictionary<string, Dictionary<string, string>> SubstClient = new Dictionary<string, Dictionary<string, string>>();

		// Timestamp and description
		public List<KeyValuePair<DateTime, string>> CachedWarnings = new List<KeyValuePair<DateTime, string>>();

		/// <summary>
		/// Strips spaces, asterisks and line breaks from both ends, so "** save failed **\r\n" is
		/// stored as "save failed". Returns false when the same text was already recorded at the
		/// same time. A null msg throws NullReferenceException.
		/// </summary>
		public bool AddMessage(string msg, DateTime date)
		{
			msg = msg.Trim(new Char[] { ' ', '*', '\r', '\n' });
			HashSet<DateTime> messages = null;
			if (!this.Messages.TryGetValue(msg, out messages))
			{
				messages = new HashSet<DateTime>();
				this.Messages.Add(msg, messages);
			}

			return messages.Add(date);
		}

		/// <summary>
		/// Only the first call records a position; later calls are ignored once CharPosition has a
		/// value.
		/// </summary>
		public void SetPosition(Int64 lineNumber, Int64 charPosition)
		{
			if (!(this.CharPosition.HasValue))
			{
				this.LineNumber = lineNumber;
				this.CharPosition = charPosition;
			}
		}

		private string RemovePrefixFromClientName(string clientName)
		{
			clientName = clientName.Trim(new Char[] { ' ', '*', '\r', '\n', '\t' });
			var match = clientNameRegEx.Match(clientName);
			if (match != null && match.Success)
			{
				var groupsnames = clientNameRegEx.GetGroupNames();
				// For this pattern the group count always equals the number of group names. .NET
				// numbers named groups after the unnamed ones, so the last group is "client".
				if (match.Groups != null && groupsnames != null && match.Groups.Count == groupsnames.Length && match.Groups.Count > 1)
				{
					clientName = match.Groups[match.Groups.Count - 1].Value;
				}
			}

			return clientName;
		}

		public NsrClient ObtainClient(string clientName, string message = null, DateTime? date = null, Int64? lineNumber = null, Int64? charPosition = null)
		{
			if (String.IsNullOrWhiteSpace(clientName))
			{
				throw new Exception("Invalid client name is null or empty.");
			}

			clientName = RemovePrefixFromClientName(clientName);

			// Lower-casing the key makes "HostA" and "hosta" the same client. The client keeps the
			// casing of its first mention as its Name.
			var clientKey = clientName.ToLowerInvariant();

			NsrClient client = null;
			if (!this._clients.TryGetValue(clientKey, out client))
			{
				client = new NsrClient(this) { Name = clientName };
				this._clients.Add(clientKey, client);
			}

			// When lineNumber is given, date and charPosition must be given too, otherwise reading
			// their Value throws InvalidOperationException.
			if (lineNumber.HasValue)
			{
				client.AddMessage(message, date.Value, lineNumber.Value, charPosition.Value);
			}

			return client;
		}

		/// <summary>
		/// Normalises the name exactly as ObtainClient does, but returns null instead of creating a
		/// client when none is found.
		/// </summary>
		public NsrClient GetClient(string clientName)
		{
			if (String.IsNullOrWhiteSpace(clientName))
			{
				throw new Exception("Invalid client name is null or empty.");
			}

			clientName = RemovePrefixFromClientName(clientName);

			var clientKey = clientName.ToLowerInvariant();

			NsrClient client = null;
			this._clients.TryGetValue(clientKey, out client);

			return client;
		}

		public void Complete()
		{
			foreach (var client in this._clients.Values)
			{
				client.Complete();
			}

			this._isCompleted = true;
		}

		/// <summary>
		/// Only the end time, status, clients and messages are merged. This group's start time,
		/// server, source and stored position are kept unchanged.
		/// </summary>
		public void Merge(NSRSaveGroup otherSaveGroup)
		{
			TimeLogger.LogDebug("NetWorker.MergeSession: destination: Name: {0}, StartDate: {1}, EndDate: {2}.", this.GroupName, this.LastStartTime, this.LastEndTime);
			TimeLogger.LogDebug("NetWorker.MergeSession: source: Name: {0}, StartDate: {1}, EndDate: {2}.", otherSaveGroup.GroupName, otherSaveGroup.LastStartTime, otherSaveGroup.LastEndTime);

			this.LastEndTime = NsrMerge.MergeNullableField<DateTime>(this.LastEndTime, otherSaveGroup.LastEndTime, "SaveGroup", "EndDate");
			this.Status = NsrMerge.MergeField(this.Status, otherSaveGroup.Status, "SaveGroup", "Status");

			// server-specific event / error messages
			string destinationClientsString = String.Join(";", this.Clients.Keys.ToArray());
			string sourceClientsString = String.Join(";", otherSaveGroup.Clients.Keys.ToArray());
			if (destinationClientsString == sourceClientsString)
			{
				TimeLogger.LogDebug("NetWorker.MergeSession: SaveGroup session clients match: {0}", destinationClientsString);
			}
			else
			{
				TimeLogger.LogDebug("NetWorker.MergeSession: SaveGroup session clients didn't match, merging.");
				TimeLogger.LogDebug("NetWorker.MergeSession: destination clients: {0}", destinationClientsString);
				TimeLogger.LogDebug("NetWorker.MergeSession: source clients: {0}", sourceClientsString);
			}

			foreach (var clientKvp in otherSaveGroup.Clients)
			{
				NsrClient destinationClient = null;
				if (this._clients.TryGetValue(clientKvp.Key, out destinationClient))
				{
					destinationClient.Merge(clientKvp.Value);
				}
				else
				{
					TimeLogger.LogDebug("NetWorker: (merge) SaveGroup session client {0} is not found in both groups.", clientKvp.Value.Name);
					// A client found only in the other group is added by reference, so after the
					// merge the same NsrClient object is reachable from both groups.
					this._clients.Add(clientKvp.Key, clientKvp.Value);
				}
			}

			// Merge the messages
			NsrMerge.MergeMessages(this.Messages, otherSaveGroup.Messages, "SaveSet");
		}

		public NSRSaveGroup()
		{
		}

		[Column(Storage = "_groupName", Name = "group_name", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
		[DebuggerNonUserCode]
		public string GroupName
		{
			get { return _groupName; }
			set
			{
				if (_groupName != value)
				{
					_groupName = value;
				}
			}
		}

		[Column(Storage = "_lastEndTime", Name = "last_end_time", DbType = "datetime", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public DateTime? LastEndTime
		{
			get { return _lastEndTime; }
			set
			{
				if (_lastEndTime != value)
				{
					_lastEndTime = value;
				}
			}
		}

		/// <summary>
		/// LastStartTime is a non-nullable DateTime with a required column, while LastEndTime can
		/// stay NULL for a session that has no end time.
		/// </summary>
		[Column(Storage = "_lastStartTime", Name = "last_start_time", DbType = "datetime", AutoSync = AutoSync.Never, CanBeNull = false)]
		[DebuggerNonUserCode]
		public DateTime LastStartTime
		{
			get { return _lastStartTime; }
			set
			{
				if (_lastStartTime != value)
				{
					_lastStartTime = value;
				}
			}
		}

		[Column(Storage = "_serverName", Name = "server_name", DbType = "text", AutoSync = AutoSync.Never, CanBeNull = false)]
		[DebuggerNonUserCode]
		public string ServerName
		{
			get { return _serverName; }
			set
			{
				if (_serverName != value)
				{
					_serverName = value;
				}
			}
		}

		[Column(Storage = "_status", Name = "status", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string Status
		{
			get { return _status; }
			set
			{
				if (_status != value)
				{
					_status = value;
				}
			}
		}

		[Column(Storage = "_source", Name = "source", DbType = "text", AutoSync = AutoSync.Never)]
		[DebuggerNonUserCode]
		public string Source
		{
			get { return _source; }
			set
			{
				if (_source != value)
				{
					_source = value;
				}
			}
		}

		/// <summary>
		/// LineNumber and CharPosition are filled together by SetPosition and stay NULL if it is
		/// never called.
		/// </summary>
		[Column(Storage = "_lineNumber", Name = "line_number", DbType = "bigint", AutoSync = AutoSync.Never, CanBeNull = true)]
		[DebuggerNonUserCode]
		public long? LineNumber
		{
			get { return _lineNumber; }
			set
			{
				if (_lineNumber != value)
				{
					_lineNumber = value;
				}
			}
		}

		[Column(Storage = "_charPosition", Name = "char_position", DbType = "bigint", AutoSync = AutoSync.Never, CanBeNull = true)]
		[DebuggerNonUserCode]
		public long? CharPosition
		{
			get { return _charPosition; }
			set
			{
				if (_charPosition != value)
				{
					_charPosition = value;
				}
			}
		}
	}
}
