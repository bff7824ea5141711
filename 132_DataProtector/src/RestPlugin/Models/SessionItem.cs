/*
 * Wraps one backup session record and answers questions about it through a single set of
 * accessors. The record can arrive as one of several REST response shapes: a plain session, an
 * advanced session, a flow, or an error with its resolution. Each constructor stores its argument
 * as the item's primary source and also appends it to the matching child collection, so later
 * AddChild calls can attach more records of each kind. Most accessors check the primary sources in
 * a fixed order, usually advanced session first, and return the first one that is set; status
 * children take priority for Status and Mode. NeedProcess, HasFailed and the date-range test
 * combine these accessors to decide whether and how the item is handled.
 */
using DataProtector.Api.ResponseModels;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace DataProtector.RestPlugin.Models
{
    class SessionItem
    {
        /// <summary>
        /// Each collection is readonly and initialised here, so it is never null; the constructors
        /// seed exactly one of them, and AddChild and AddSessionObject append more.
        /// </summary>
        public readonly List<SessionStatus> SessionStatusChildren = new List<SessionStatus>();
        public readonly List<SessionAdv> SessionsAdvChildren = new List<SessionAdv>();
        public readonly List<Session> SessionsChildren = new List<Session>();
        public readonly List<SessionError> ErrorChildren = new List<SessionError>();
        public readonly ConcurrentBag<SessionOmnidb> OmnidbChildren = new ConcurrentBag<SessionOmnidb>();
        public readonly List<ErrorResolution> ErrorsResolution = new List<ErrorResolution>();
        public readonly List<SessionFlow> FlowChildren = new List<SessionFlow>();
        public readonly List<SessionObject> SessionObjects = new List<SessionObject>();
        /// <summary>
        /// Primary sources: the constructor used sets at most one of SessionAdv, Session and
        /// SessionFlow, or sets SessionError and ErrorResolution together. Nothing in this class
        /// changes them afterwards, so the fallback order inside each accessor decides which record
        /// answers.
        /// </summary>
        private SessionAdv SessionAdv { get; set; }
        private Session Session { get; set; }
        private SessionError SessionError { get; set; }
        private SessionFlow SessionFlow { get; set; }
        private ErrorResolution ErrorResolution { get; set; }

        public SessionItem(Session session)
        {
            Session = session;
            AddChild(session);
        }

        public SessionItem(SessionFlow flow)
        {
            SessionFlow = flow;
            AddChild(flow);
        }

        public SessionItem(SessionAdv sessionAdv)
        {
            SessionAdv = sessionAdv;
            AddChild(sessionAdv);
        }

        /// <summary>
        /// The error and its resolution are added as a pair, so index i of ErrorChildren matches
        /// index i of ErrorsResolution as long as both lists are filled through this AddChild
        /// overload.
        /// </summary>
        public SessionItem(SessionError sessionError, ErrorResolution errorResolution)
        {
            SessionError = sessionError;
            ErrorResolution = errorResolution;
            AddChild(sessionError, errorResolution);
        }

        public void AddChild(SessionStatus status)
        {
            SessionStatusChildren.Add(status);
        }

        public void AddChild(SessionFlow flow)
        {
            FlowChildren.Add(flow);
        }

        public void AddChild(Session session)
        {
            SessionsChildren.Add(session);
        }

        public void AddChild(SessionAdv sessionAdv)
        {
            SessionsAdvChildren.Add(sessionAdv);
        }

        public void AddChild(SessionError sessionError, ErrorResolution errorResolution)
        {
            ErrorChildren.Add(sessionError);
            ErrorsResolution.Add(errorResolution);
        }

        /// <summary>
        /// Only an advanced session carries a queueing time; every other item returns null.
        /// </summary>
        public string QueueingTime()
        {
            if (SessionAdv != null)
            {
                return SessionAdv.QueueingTime;
            }

            return null;
        }

        /// <summary>
        /// Falls back from the advanced session to the flow to the error, skipping any source whose
        /// policy name is null, and ends at "Unknown", so the result is never null.
        /// </summary>
        internal string PolicyName() {
            if (SessionAdv != null)
            {
                if (SessionAdv?.PolicyName() != null)
                {
                    return SessionAdv.PolicyName();
                }
            }
            if (SessionFlow != null)
            {
                if (SessionFlow?.PolicyName() != null) {
                    return SessionFlow.PolicyName();
                }
            }
            return SessionError?.PolicyName() ?? "Unknown";
        }

        /// <summary>
        /// Returns the first primary source that is set, even if its value is null; for example, an
        /// item built from an advanced session with no SessionId yields null without consulting
        /// anything else. Flows and errors supply their session name instead of an id.
        /// </summary>
        public string SessionId()
        {
            if (SessionAdv != null)
            {
                return SessionAdv.SessionId;
            }

            if (Session != null)
            {
                return Session.SessionId;
            }
            if (SessionFlow != null)
            {
                return SessionFlow.SessionName;
            }

            return SessionError?.SessionName;
        }

        internal string SpecificationName()
        {
            if (SessionAdv != null)
            {
                return SessionAdv.SpecificationName;
            }

            return SessionError?.SpecificationName;
        }

        /// <summary>
        /// Case-insensitive match on the session type; a null type makes the comparison null, which
        /// is not 0, so the result is false.
        /// </summary>
        internal bool IsRestore()
        {
            return SessionType()?.ToLower()?.CompareTo("restore") == 0;
        }

        /// <summary>
        /// Returns an empty string rather than null; flows and errors contribute no object name
        /// here.
        /// </summary>
        internal string ObjectName()
        {
            if (SessionAdv != null)
            {
                return SessionAdv?.ObjectName ?? "";
            }
            if (Session != null)
            {
                return Session?.Object ?? "";
            }
            return "";
        }

        /// <summary>
        /// Unlike ObjectName, a flow contributes its backup object, and the fallback is "Unknown"
        /// rather than an empty string.
        /// </summary>
        internal string TargetName() {
            if (SessionAdv != null)
            {
                return SessionAdv.ObjectName;
            }
            if (SessionFlow != null) {
                return SessionFlow.BackupObject;
            }
            return "Unknown";
        }

        internal void AddSessionObject(SessionObject sessionObject)
        {
            SessionObjects.Add(sessionObject);
        }

        /// <summary>
        /// Checks the flow before the advanced session, the reverse of most accessors, and skips
        /// empty keys; the result is null when neither has a non-empty key.
        /// </summary>
        internal string SessionObjectKey() {
            if (SessionFlow?.SessionObjectKey()?.Length > 0)
            {
                return SessionFlow.SessionObjectKey();
            }
            if (SessionAdv?.SessionObjectKey()?.Length > 0)
            {
                return SessionAdv.SessionObjectKey();
            }
            return null;
        }

        internal SessionStatus FirstSessionStatus()
        {
            return SessionStatusChildren?.FirstOrDefault();
        }

        internal SessionAdv FirstSessionAdvanced()
        {
            return SessionsAdvChildren?.FirstOrDefault();
        }

        internal string Mode()
        {
            // Take Mode from this item's own session, advanced session or first
            // status first. If not found, look up the advanced session children,
            // then the session children.
            var modeFound =
                Session?.Mode ??
                SessionAdv?.Mode ??
                FirstSessionStatus()?.Mode;
            // The ?? chain only skips nulls, so an empty Mode on the primary session is returned
            // as is, while the loops below skip empty values.
            if (modeFound != null)
            {
                return modeFound;
            }
            if (SessionsAdvChildren != null)
            {
                foreach (var child in SessionsAdvChildren)
                {
                    if (child != null && child.Mode?.Length > 0)
                    {
                        return child?.Mode;
                    }
                }
            }
            if (SessionsChildren != null)
            {
                foreach (var child in SessionsChildren)
                {
                    if (child != null && child.Mode?.Length > 0)
                    {
                        return child?.Mode;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// True when the status reads "failed" in any letter case, or whenever the item was built
        /// from an error, whatever its status says.
        /// </summary>
        public bool HasFailed()
        {
            return Status()?.ToLower()?.CompareTo("failed") == 0 || SessionError != null;
        }

        internal string ClientName()
        {
            // ?? only skips null: if the first status has an empty HostsBackedUp, the error's
            // client name is not tried and the result is "Unknown".
            var nameFound =
                FirstSessionStatus()?.HostsBackedUp ??
                SessionError?.ClientName;
            if (nameFound == null || nameFound.Length == 0)
            {
                return "Unknown";
            }
            return nameFound;
        }

        public bool HasCompleted()
        {
            return Status()?.ToLower()?.CompareTo("completed") == 0;
        }

        /// <summary>
        /// Delegates to each primary source that is set; an item built from an error has none of
        /// these, so this method never relates it to another error.
        /// </summary>
        internal bool IsRelatedToError(SessionError sessionError)
        {
            if (SessionAdv != null && SessionAdv.IsRelatedToError(sessionError))
            {
                return true;
            }
            if (SessionFlow != null && SessionFlow.IsRelatedToError(sessionError))
            {
                return true;
            }
            if (Session != null && Session.IsRelatedToError(sessionError))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A flow counts only when its BackupType is non-null; otherwise the error's type is used,
        /// or null when there is no error.
        /// </summary>
        internal string SessionType()
        {
            if (SessionAdv != null)
            {
                return SessionAdv.SessionType;
            }
            if (Session != null)
            {
                return Session.SessionType;
            }
            if (SessionFlow?.BackupType != null)
            {
                return SessionFlow.BackupType;
            }
            return SessionError?.SessionType;
        }

        public bool NeedProcess()
        {
            // The status check calls ToLower() on its value without a null check. An item whose
            // status comes back null throws here; a null type is simply not processed.
            return NeedProcessByType() && NeedProcessByStatus();
        }

        /// <summary>
        /// Scales the advanced session's value by 1024 three times and truncates to long; for
        /// example, 1.5 gives 1610612736. Items with no advanced session, or with no value, report
        /// 0.
        /// </summary>
        internal long DataWritten()
        {
            if (SessionAdv?.DataWritten != null)
            {
                double? bytesWritten = SessionAdv.DataWritten * 1024 * 1024 * 1024;
                return (long)bytesWritten.Value;
            }
            return 0;
        }

        /// <summary>
        /// Comparison is case-insensitive, so "CompletedWithErrors" matches; any status outside the
        /// five listed, including "inprogress", is not processed.
        /// </summary>
        public bool NeedProcessByStatus()
        {
            var status = Status().ToLower();
            return
                status.CompareTo("completed") == 0 ||
                status.CompareTo("completedwitherrors") == 0 ||
                status.CompareTo("completedwithfailures") == 0 ||
                status.CompareTo("failed") == 0 ||
                status.CompareTo("running") == 0;
        }

        public bool NeedProcessByType()
        {
            // A null type becomes an empty string and so fails all five comparisons.
            var type = SessionType()?.ToLower() ?? "";
            return
                type.CompareTo("backup") == 0 ||
                type.CompareTo("consolidation") == 0 ||
                type.CompareTo("copy") == 0 ||
                type.CompareTo("replication") == 0 ||
                type.CompareTo("restore") == 0;
        }

        /// <summary>
        /// Only advanced sessions have a duration; every other item gives null.
        /// </summary>
        internal string Duration()
        {
            if (SessionAdv != null)
            {
                return SessionAdv.Duration;
            }
            return null;
        }

        /// <summary>
        /// An advanced session with no end time returns null without looking at the flow.
        /// </summary>
        internal DateTime? EndTime()
        {
            if (SessionAdv != null)
            {
                if (SessionAdv.EndTime == null)
                {
                    return null;
                }
                return SessionAdv.EndTime;
            }
            if (SessionFlow != null)
            {
                return SessionFlow.EndTime;
            }
            return null;
        }

        /// <summary>
        /// Unlike EndTime, a missing start on the advanced session falls through to the plain
        /// session and then to the error.
        /// </summary>
        internal DateTime? SessionStarted()
        {
            if (SessionAdv != null)
            {
                DateTime? sessionStartedFound = SessionAdv.SessionStarted;
                if (sessionStartedFound != null)
                {
                    return SessionAdv.SessionStarted;
                }
            }
            if (Session != null) {
                var startTime = Session.StartTime;
                if (startTime != null)
                {
                    return Session.StartTime.Value;
                }
            }
            return SessionError?.StartTime;
        }

        /// <summary>
        /// Case-insensitive check for the "inprogress" status text.
        /// </summary>
        public bool IsInProgress()
        {
            return Status().ToLower().CompareTo("inprogress") == 0;
        }

        /// <summary>
        /// The first status child outranks every primary source. A flow counts only with a
        /// non-empty SubStatus; when nothing applies, the item reports the string form of
        /// BackupSession.SessionStatus.Failed.
        /// </summary>
        internal string Status()
        {
            if (FirstSessionStatus() != null)
            {
                return FirstSessionStatus().Status;
            }
            if (SessionAdv != null)
            {
                return SessionAdv.Status;
            }
            if (Session != null)
            {
                return Session.Status;
            }
            if (SessionFlow != null)
            {
                if (SessionFlow.SubStatus?.Length > 0)
                {
                    return SessionFlow.SubStatus;
                }
            }
            return BackupSession.SessionStatus.Failed.ToString();
        }

        /// <summary>
        /// Finds each error's resolution through the error itself rather than through the
        /// ErrorsResolution list, and keeps only errors that return one; the result is an empty
        /// list when none match.
        /// </summary>
        internal List<Tuple<SessionError, ErrorResolution>> FindErrorsRelatedTo(Session session)
        {
            var rtnErrors = new List<Tuple<SessionError, ErrorResolution>>();
            foreach (var error in ErrorChildren)
            {
                var errorRelated = error.FindErrorResolutionRelatedTo(session);
                if (errorRelated != null)
                {
                    rtnErrors.Add(new Tuple<SessionError, ErrorResolution>(error, errorRelated));
                }
            }
            return rtnErrors;
        }

        /// <summary>
        /// Both bounds are inclusive. The start time is tested first, then the end time, so a
        /// session that starts before the range but ends inside it still counts. A session with
        /// neither time, or with both outside the range, does not. A range whose first item is
        /// later than its second matches nothing.
        /// </summary>
        internal bool IsStartOrEndDateInsideDateRange(Tuple<DateTime, DateTime> range)
        {
            var from = range.Item1;
            var to = range.Item2;
            var sessionStarted = SessionStarted();
            if (sessionStarted != null)
            {
                if (from <= sessionStarted && sessionStarted <= to)
                {
                    return true;
                }
                var endTime = EndTime();
                if (endTime != null)
                {
                    if (from <= endTime && endTime <= to)
                    {
                        return true;
                    }
                }
                return false;
            }
            else
            {
                var endTime = EndTime();
                if (endTime != null)
                {
                    if (from <= endTime && endTime <= to)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
