/*
 * Models the session-list and session-error JSON replies and holds the text logic that ties errors
 * to sessions. SessionAdv and SessionError each build lookup keys through SessionKey, TargetKey,
 * SpecificationKey and SessionObjectKey, so records from different replies can be matched by key.
 * An error is tied to a session by session name and a cut-down specification name. Its
 * ErrorResolution entries are tied to an object when the message contains that object's name in
 * square brackets followed by a backslash. ErrorResolution also pulls a cell manager name, target
 * name, simplified specification name, object name and time out of the free-text message.
 */
using Selrifen.ManagedAPI;
using DataProtector.RestPlugin.Adapters;
using DataProtector.RestPlugin.Models;
using DataProtector.RestPlugin.Models.ApiResponse;
using DataProtector.RestPlugin.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace DataProtector.Api.ResponseModels
{
	public class SessionAdv
	{
		[JsonProperty("cellManagerName")]
		public string CellManagerName { get; set; }

		[JsonProperty("sessionId")]
		public string SessionId { get; set; }

		[JsonProperty("specificationName")]
		public string SpecificationName { get; set; }

		[JsonProperty("objectName")]
		public string ObjectName { get; set; }

		[JsonProperty("applicationType")]
		public string ApplicationType { get; set; }

		[JsonProperty("sessionType")]
		public string SessionType { get; set; }

		[JsonProperty("mode")]
		public string Mode { get; set; }

		[JsonProperty("status")]
		public string Status { get; set; }

		[JsonProperty("sessionStarted")]
		public DateTime? SessionStarted { get; set; }

		[JsonProperty("endTime")]
		public DateTime? EndTime { get; set; }

		[JsonProperty("duration")]
		public string Duration { get; set; }

		[JsonProperty("queueingTime")]
		public string QueueingTime { get; set; }

		[JsonProperty("dataWritten")]
		public double? DataWritten { get; set; }

		internal string SessionKey() => new SessionKey { SessionId = SessionId, ObjectName = ObjectName }.Id();

		/// <summary>
		/// Needs exactly "failed" after lowercasing; a status such as "failed with errors" is not a
		/// failure here.
		/// </summary>
		internal bool HasFailed()
		{
			return Status.ToLower().CompareTo("failed") == 0;
		}

		/// <summary>
		/// The three TargetId overloads fill the same key and differ only in the client name: a
		/// SessionStatus's HostsBackedUp (null when status is null), none at all, or a
		/// SessionOmnidb's ClientName.
		/// </summary>
		internal string TargetId(int index, SessionStatus status) => new TargetKey { ObjectName = ObjectName, SessionName = SessionId, ClientName = status?.HostsBackedUp, DataWritten = DataWritten, Index = index }.Id();

		internal string TargetId(int index) => new TargetKey { ObjectName = ObjectName, SessionName = SessionId, DataWritten = DataWritten, Index = index }.Id();

		internal string TargetId(int index, SessionOmnidb omnidb) => new TargetKey { ObjectName = ObjectName, SessionName = SessionId, ClientName = omnidb.ClientName, DataWritten = DataWritten, Index = index }.Id();

		/// <summary>
		/// The error's specification name is cut to the part after its first space before the
		/// compare. Both sides are lowercased, so the match ignores case.
		/// </summary>
		internal bool IsRelatedToError(SessionError sessionError)
		{
			// Null session and specification names on the error become empty strings so ToLower
			// can run; a null SessionId or SpecificationName here makes the ?. chain null and the
			// result false. Example: error spec "Windows nightly" is cut to "nightly", which
			// matches a SpecificationName of "Nightly".
			var sessionName = sessionError.SessionName != null ? sessionError.SessionName : "";
			var specName = sessionError.SpecificationNameLikeSession() != null ? sessionError.SpecificationNameLikeSession() : "";

			return
				this.SessionId?.ToLower().CompareTo(sessionName.ToLower()) == 0
				&& this.SpecificationName?.ToLower().CompareTo(specName.ToLower()) == 0;
		}

		internal string SpecificationNameKey() => new SpecificationKey { SpecificationName = SpecificationName }.Id();

		internal string SessionObjectKey() => new SessionObjectKey { ObjectName = ObjectName, SimplifiedSpecificationName = SimplifiedSpecificationName() }.Id();

		/// <summary>
		/// The same StringUtils.GetLastWord call is used by SessionFlow and SessionObject, so their
		/// SessionObjectKey values can line up with this one.
		/// </summary>
		private string SimplifiedSpecificationName() => StringUtils.GetLastWord(SpecificationName);

		internal bool IsCompleted()
		{
			// Needs exactly "completed" after lowercasing, unlike CommandResponse, which looks for
			// "complete".
			return Status.ToLower().CompareTo("completed") == 0;
		}

		internal string PolicyName() => PolicyAdapter.PolicyName(SpecificationName);
	}

	public class GetSessionErrorsResponse
	{
		/// <summary>
		/// Status, Start and Count carry no JsonProperty; Newtonsoft.Json matches property names
		/// without regard to case by default, so "status", "start" and "count" fill them.
		/// </summary>
		public string Status { get; set; }
		public long Start { get; set; }
		public long Count { get; set; }

		[JsonProperty("data")]
		public List<SessionError> SessionErrors { get; set; }
	}

	public class SessionError
	{
		[JsonProperty("cellManagerName")]
		public string CellManagerName { get; set; }

		[JsonProperty("sessionName")]
		public string SessionName { get; set; }

		[JsonProperty("startTime")]
		public DateTime? StartTime { get; set; }

		[JsonProperty("sessionType")]
		public string SessionType { get; set; }

		[JsonProperty("clientName")]
		public string ClientName { get; set; }

		[JsonProperty("specificationName")]
		public string SpecificationName { get; set; }

		[JsonProperty("errorResolutionList")]
		public List<ErrorResolution> ErrorResolutions { get; set; }

		internal List<ErrorResolution> FindErrorsResolutionsRelatedTo(SessionAdv session)
		{
			var erFound = new List<ErrorResolution>();
			// Collects every resolution whose message holds "[ObjectName]\", so one session can
			// gather several resolutions; an empty list means none matched. Example: ObjectName
			// "C:" searches for "[C:]\".
			foreach (var er in ErrorResolutions)
			{
				if (er.Message.Contains(string.Concat("[", session.ObjectName, "]\\")))
				{
					erFound.Add(er);
				}
			}
			return erFound;
		}

		internal string SpecificationNameLikeSession()
		{
			// Example: "Windows nightly" yields "nightly". With no space, or with a space only as
			// the last character as in "nightly ", the whole name comes back unchanged.
			var index = SpecificationName.IndexOf(" ");
			if (index != -1 && index + 1 < SpecificationName.Length)
			{
				return SpecificationName.Substring(index + 1);
			}

			return SpecificationName;
		}

		/// <summary>
		/// Example: session "S1" and client "host" give "S1_host".
		/// </summary>
		internal string ClientId() => SessionName + "_" + ClientName;

		internal ErrorResolution FindErrorResolutionRelatedTo(Session session)
		{
			// Returns the first resolution whose message holds "[Object]\" for this session, or
			// null when none does; the SessionFlow overload below does the same with BackupObject.
			foreach (var er in ErrorResolutions)
			{
				if (er.Message.Contains(string.Concat("[", session.Object, "]\\")))
				{
					return er;
				}
			}

			return null;
		}

		internal ErrorResolution FindErrorResolutionRelatedTo(SessionFlow session)
		{
			foreach (var er in ErrorResolutions)
			{
				if (er.Message.Contains(string.Concat("[", session.BackupObject, "]\\")))
				{
					return er;
				}
			}

			return null;
		}

		/// <summary>
		/// The key uses session and client names plus a possibly null resolution index, with no
		/// object name.
		/// </summary>
		internal string TargetId(int? errorResolutionIndex) => new TargetKey { SessionName = SessionName, ClientName = ClientName, ErrorResolutionIndex = errorResolutionIndex }.Id();

		internal string SessionKey() => new SessionKey { SessionId = SessionName }.Id();

		internal string PolicyName() => PolicyAdapter.PolicyName(SpecificationName);
	}

	public class ErrorResolution
	{
		[JsonProperty("errorLevel")]
		public string ErrorLevel { get; set; }

		[JsonProperty("errorCode")]
		public string ErrorCode { get; set; }

		[JsonProperty("message")]
		public string Message { get; set; }

		[JsonProperty("recommendation")]
		public string Recommendation { get; set; }

		/// <summary>
		/// Levels are matched by substring and with case: text containing "Minor" is a warning,
		/// "Major" or "Critical" is an error, and a null level is neither.
		/// </summary>
		internal bool IsWarning() => ErrorLevel?.Contains("Minor") == true;

		internal bool IsError() => ErrorLevel?.Contains("Major") == true || ErrorLevel?.Contains("Critical") == true;

		internal string GetCellManagerName()
		{
			// Takes the text between the first "@" and the next space after it. Example:
			// "host@cm01 nightly" gives "cm01". With no "@", or no space after it, the result is
			// null.
			var initialIndex = Message.IndexOf("@");
			if (initialIndex >= 0)
			{
				var finalIndex = Message.IndexOf(" ", initialIndex);
				if (finalIndex > 0 && finalIndex > initialIndex)
				{
					initialIndex++;
					return Message.Substring(initialIndex, finalIndex - initialIndex);
				}
			}

			return null;
		}

		internal string GetTargetName()
		{
			// Takes the text between the last space before the first "@" and the "@", trimmed.
			// Example: "Object host@cm01" gives "host". Null when there is no "@", or when that
			// space is missing or at position 0.
			int arrobaPos = Message.IndexOf("@");
			if (arrobaPos >= 0)
			{
				int beginSessionTargetName = Message.Substring(0, arrobaPos).LastIndexOf(" ");
				if (beginSessionTargetName > 0 && beginSessionTargetName < arrobaPos)
				{
					return Message.Substring(beginSessionTargetName, arrobaPos - beginSessionTargetName)
						.TrimEnd()
						.TrimStart();
				}
			}

			return null;
		}

		internal DateTime? HappenAt(TimeZoneInfo timeZoneInfo)
		{
			// The first regex match is parsed with the invariant culture, wrapped with
			// timeZoneInfo in a DateTimeWithZone, and that object's UniversalTime is returned. A
			// failed match or parse logs a warning with the message and returns null.
			var match = DataProtectorConstants.MessageDateRegex.Match(Message);
			DateTime date;

			if (match.Success && DateTime.TryParse(match.Value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date))
			{
				return new DateTimeWithZone(date, timeZoneInfo).UniversalTime;
			}
			else
			{
				Logger.LogDomWarn($"Unable to parse datetime. Match success: {match.Success} # Match value: {match.Value} # Message: {Message}");
				return null;
			}
		}

		internal string GetSimplifiedSpecificationName()
		{
			// Takes the text from just after the first space following the "@" up to the next
			// "Time:", trimmed and with double quotes removed. Example: host@cm01 "nightly" Time:
			// gives nightly. Null when "@" is missing or at position 0, or no space or "Time:"
			// follows it.
			string firstCollector = "Time:";
			string lastCollector = "@";
			int posArrobaCollector = Message.IndexOf(lastCollector);

			if (posArrobaCollector > 0)
			{
				int initialIndex = Message.IndexOf(" ", posArrobaCollector);

				if (initialIndex > 0)
				{
					int timeFlag = Message.IndexOf(firstCollector, initialIndex);

					if (timeFlag > 0)
					{
						initialIndex++;
						return Message.Substring(initialIndex, timeFlag - initialIndex).TrimEnd()
							.TrimStart()
							.Replace("\"", "");
					}
				}
			}

			return null;
		}

		internal string GetObjectName()
		{
			// Returns the text inside the square brackets that close at the first "]\", the
			// pattern FindErrorsResolutionsRelatedTo searches for. Example: "Object [C:]\ done"
			// gives "C:". Null when "]\" or the "[" before it is missing or at position 0.
			int posClosingSquareBracket = Message.IndexOf("]\\");
			if (posClosingSquareBracket > 0)
			{
				int posOpenningSquareBracket = Message.Substring(0, posClosingSquareBracket).LastIndexOf("[");

				if (posOpenningSquareBracket > 0)
				{
					posOpenningSquareBracket += ("[").Length;
					return Message.Substring(posOpenningSquareBracket, posClosingSquareBracket - posOpenningSquareBracket);
				}
			}

			return null;
		}

		/// <summary>
		/// Pairs the given error's session name with the object name from this resolution's
		/// message, the same two fields SessionAdv.SessionKey uses, so equal values give equal
		/// keys.
		/// </summary>
		internal string SessionKey(SessionError session) => new SessionKey { SessionId = session.SessionName, ObjectName = GetObjectName() }.Id();
	}
}
