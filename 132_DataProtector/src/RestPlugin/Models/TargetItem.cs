/*
 * Wraps one backup target built from one kind of record: an advanced session, a session with an
 * omnidb entry, a plain session, a session flow with its object, or a session error with a
 * resolution. Each wrapper also holds the parent SessionItem it belongs to. Every accessor tries
 * the sources in a fixed priority, then falls back to the parent, then to a literal such as
 * "Unknown". Callers filter entries with NeedProcess and the status tests, then read names, ids,
 * times, size and level. Resolutions can be attached later through AddErrorsResolution.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataProtector.Api.ResponseModels;
using DataProtector.BackupCollection;
using DataProtector.RestPlugin.Adapters;
using DataProtector.RestPlugin.Utils;
using static System.Net.Mime.MediaTypeNames;

namespace DataProtector.RestPlugin.Models
{
    class TargetItem
    {
        /// <summary>
        /// Only the sources set by the chosen constructor are non-null, and the accessors below
        /// choose among them in a fixed priority.
        /// </summary>
        private SessionAdv SessionAdv { get; set; }
        private SessionOmnidb SessionOmnidb { get; set; }
        private Session Session { get; set; }
        private SessionFlow SessionFlow { get; set; }
        private SessionItem Parent { get; set; }
        private SessionObject SessionObject { get; set; }

        public SessionStatus SessionStatus { get; set; }

        public int Index { get; set; }

        public SessionError SessionError { get; set; }

        /// <summary>
        /// The position of the resolution within the session error, passed to
        /// SessionError.TargetId; only the error constructor sets it.
        /// </summary>
        public int? ErrorResolutionIndex { get; set; }
        /// <summary>
        /// A public field; it stays null unless the error constructor or AddErrorsResolution
        /// creates it.
        /// </summary>
        public List<ErrorResolution> ErrorsResolution;

        public TargetItem(
                int index, SessionItem parent, SessionError sessionError, 
                ErrorResolution errorResolution, int errorResolutionIndex)
        {
            this.SessionError = sessionError;
            this.Parent = parent;
            this.ErrorsResolution = new List<ErrorResolution> { errorResolution };
            this.Index = index;
            this.ErrorResolutionIndex = errorResolutionIndex;
        }

        /// <summary>
        /// A session entry carrying a status; ClientName then returns the status's HostsBackedUp,
        /// and Id passes the status to TargetId.
        /// </summary>
        public TargetItem(int index, SessionItem parent, SessionAdv sessionAdv, SessionStatus sessionStatus)
        {
            this.SessionAdv = sessionAdv;
            this.Parent = parent;
            this.Index = index;
            this.SessionStatus = sessionStatus;
        }

        public TargetItem(int index, SessionItem parent, SessionAdv sessionAdv)
        {
            this.SessionAdv = sessionAdv;
            this.Parent = parent;
            this.Index = index;
        }

        /// <summary>
        /// When present, the omnidb record wins for client, object name, size and times.
        /// </summary>
        public TargetItem(int index, SessionItem parent, SessionAdv sessionAdv, SessionOmnidb omnidb)
        {
            this.SessionAdv = sessionAdv;
            this.Parent = parent;
            this.Index = index;
            this.SessionOmnidb = omnidb;
        }

        public TargetItem(
                int index, SessionItem parent, 
                SessionFlow sessionFlow, SessionObject sessionObject)
        {
            this.SessionFlow = sessionFlow;
            this.Parent = parent;
            this.Index = index;
            this.SessionObject = sessionObject;
        }

        public TargetItem(int index, SessionItem parent, Session session)
        {
            this.Session = session;
            this.Parent = parent;
            this.Index = index;
        }

        /// <summary>
        /// Tries the advanced session, then the flow, then the error, then the parent, and returns
        /// "Unknown" when none of them yields a name.
        /// </summary>
        internal string PolicyName()
        {
            if (this.SessionAdv != null)
                if (this.SessionAdv?.PolicyName() != null)
                    return this.SessionAdv.PolicyName();

            if (this.SessionFlow != null)
                if (this.SessionFlow?.PolicyName() != null)
                    return this.SessionFlow.PolicyName();

            return this.SessionError?.PolicyName() ?? Parent?.PolicyName() ?? "Unknown";
        }

        /// <summary>
        /// Checks the omnidb client, then the object client, then the error client (only once
        /// resolutions exist), then the status hosts, then the parent, then the specification name.
        /// Empty strings are skipped at every step except HostsBackedUp, which is returned as is.
        /// </summary>
        internal string ClientName()
        {

            if (this.SessionOmnidb?.ClientName?.Length > 0)
                return this.SessionOmnidb.ClientName;

            if (this.SessionObject?.Client?.Length > 0)
                return this.SessionObject.Client;

            if (this.ErrorsResolution?.Count > 0)
                if (this.SessionError?.ClientName?.Length > 0)
                    return this.SessionError.ClientName;

            if (this.SessionStatus != null)
                return this.SessionStatus.HostsBackedUp;

            var clientName = Parent?.ClientName();
            if (clientName == null || clientName.Length == 0)
            {
                var specificationName = this.SpecificationName();
                if (specificationName != null && specificationName.Length > 0)
                    return specificationName;
                return "Unknown";
            }

            return clientName;
        }

        /// <summary>
        /// Compares case-insensitively. A null own id becomes an empty string and so matches a
        /// session whose id is empty; a session with a null id never matches.
        /// </summary>
        internal bool IsRelatedTo(Session s)
        {
            var id = this.SessionId()?.ToLower() ?? "";
            return s.SessionId?.ToLower()?.CompareTo(id) == 0;
        }

        internal string SimplifiedSpecificationName()
        {
            return StringUtils.GetLastWord(this.SpecificationName());
        }

        public string QueueingTime()
        {
            if (SessionAdv != null)
                return SessionAdv.QueueingTime;
            return null;
        }

        /// <summary>
        /// The first non-null source decides even when its id is null, so an advanced session
        /// without an id returns null rather than "Unknown".
        /// </summary>
        public string SessionId()
        {
            if (this.SessionAdv != null) return this.SessionAdv.SessionId;
            if (this.SessionFlow != null) return this.SessionFlow.SessionName;
            if (this.Session != null) return this.Session.SessionId;
            return this.SessionError?.SessionName ?? "Unknown";
        }

        /// <summary>
        /// An empty name on the session or the flow is skipped, but an empty name on the error is
        /// returned as is.
        /// </summary>
        internal string SpecificationName()
        {
            if (this.SessionAdv?.SpecificationName?.Length > 0)
                return this.SessionAdv.SpecificationName;
            if (this.SessionFlow?.SpecificationName?.Length > 0)
                return this.SessionFlow.SpecificationName;

            return this.SessionError?.SpecificationName 
                    ?? this.Parent?.SpecificationName() 
                    ?? "Unknown";
        }

        /// <summary>
        /// An exact match after lower-casing but without trimming, unlike IsVerification; a null
        /// type gives false.
        /// </summary>
        internal bool IsRestore()
        {
            var sessionType = this.SessionType()?.ToLower()?.CompareTo("restore") == 0;
            return sessionType;
        }

        internal bool IsVerification()
        {
            var sessionType = this.SessionType()?.ToLower()?.Trim();
            if (sessionType == null) return false;

            return sessionType.CompareTo("verification") == 0;
        }

        /// <summary>
        /// The mode comes from the session, the advanced session or the parent, in that order; a
        /// null or empty mode falls back to the session type. Both the mode and each LevelDict key
        /// are lower-cased and trimmed before comparing, so a mode of " Full " matches a key of
        /// "FULL". Returns null when nothing matches.
        /// </summary>
        internal Selrifen.ManagedAPI.Level GetCanonicalLevel()
        {
            var mode = this.Session?.Mode 
                ?? this.SessionAdv?.Mode 
                ?? this.Parent?.Mode();

            if (mode == null || mode.Length == 0)
                mode = this.SessionType();

            mode = mode?.ToLower()?.Trim();
            if (mode == null || mode.Length == 0)
                return null;

            foreach (string key in BackupJobHelper.LevelDict.Keys)
            {
                if (key.ToLower().Trim().CompareTo(mode) == 0)
                {
                    return BackupJobHelper.LevelDict[key];
                }
            }
                    
            return null;
        }

        /// <summary>
        /// Uses the same mode selection as GetCanonicalLevel but returns the normalized text
        /// itself, which may be null or empty.
        /// </summary>
        internal string JobGroup()
        {
            var mode = this.Session?.Mode 
                ?? this.SessionAdv?.Mode 
                ?? this.Parent?.Mode();

            if (mode == null || mode.Length == 0)
                mode = this.SessionType();

            mode = mode?.ToLower()?.Trim();

            return mode;
        }

        /// <summary>
        /// Returns the first non-null name from the resolutions, then omnidb, advanced session,
        /// plain session and flow. Failing those, it returns the specification name's first word
        /// when a space follows it, so "host1 daily" gives "host1". A name with no space, or one
        /// starting with a space, gives "Unknown".
        /// </summary>
        internal string ObjectName()
        {
            if (this.ErrorsResolution?.Count > 0)
            {
                foreach (var errorResolution in this.ErrorsResolution)
                {
                    var objectName = errorResolution.GetObjectName();
                    if (objectName != null)
                        return objectName;
                }
            }

            if (this.SessionOmnidb?.ObjectName?.Length > 0) return this.SessionOmnidb?.ObjectName;
            if (this.SessionAdv?.ObjectName?.Length > 0) return this.SessionAdv.ObjectName;
            if (this.Session?.Object?.Length > 0) return this.Session.Object;
            if (this.SessionFlow?.BackupObject?.Length > 0) return this.SessionFlow.BackupObject;

            var specName = this.SpecificationName();
            var specWhiteSpaceIndex = specName?.IndexOf(" ") ?? -1;
            if (specWhiteSpaceIndex > 0)
                return specName.Substring(0, specWhiteSpaceIndex);

            return "Unknown";
        }

        /// <summary>
        /// Each source builds its own id; the flow uses the object's client, or the parent's client
        /// when there is no object client.
        /// </summary>
        internal string Id()
        {
            if (this.SessionAdv != null)
                return this.SessionAdv.TargetId(this.Index, SessionStatus);

            if (this.SessionFlow != null)
                return this.SessionFlow.TargetId(this.SessionObject?.Client ?? this.Parent?.ClientName());

            if (this.Session != null) 
                return this.Session.TargetId();

            if (this.SessionError != null)
                return this.SessionError.TargetId(this.ErrorResolutionIndex);
            
            return "Unknown";
        }

        internal bool IsFromError()
        {
            return this.SessionError != null;
        }

        /// <summary>
        /// Unlike ObjectName, omnidb comes before the resolutions and the plain session after the
        /// flow, and the fallback is "Other" with no specification lookup.
        /// </summary>
        internal string TargetName()
        {
            if (this.SessionOmnidb?.ObjectName?.Length > 0) return this.SessionOmnidb?.ObjectName;

            if (ErrorsResolution?.Count > 0)
            {
                foreach (var er in this.ErrorsResolution)
                {
                    var etn = er.GetTargetName();
                    if (etn != null)
                        return etn;
                }
            }

            if (this.SessionAdv?.ObjectName?.Length > 0) return this.SessionAdv.ObjectName;
            if (this.SessionFlow?.BackupObject?.Length > 0) return this.SessionFlow.BackupObject;
            if (this.Session?.Object?.Length > 0) return this.Session.Object;
            return "Other";
        }

        /// <summary>
        /// Creates the list on first use, so session entries can gain resolutions; duplicates are
        /// not filtered. Once the list is non-empty, EndTime returns the first resolution's time.
        /// </summary>
        internal void AddErrorsResolution(List<ErrorResolution> errors)
        {
            if (this.ErrorsResolution == null)
                this.ErrorsResolution = new List<ErrorResolution>();
            
            this.ErrorsResolution.AddRange(errors);
        }

        /// <summary>
        /// The entry counts as failed when its status is "failed", when its status contains "error"
        /// (so "CompletedWithErrors" counts), or when it came from a session error.
        /// </summary>
        public bool HasFailed()
        {
            var status = Status()?.ToLower();
            if (status?.CompareTo("failed") == 0) return true;
            if (status?.Contains("error") == true) return true;
            return this.SessionError != null;
        }

        public bool HasCompleted()
        {
            return Status()?.ToLower()?.CompareTo("completed") == 0;
        }

        internal string SessionType()
        {
            if (SessionAdv?.SessionType != null)
                return SessionAdv.SessionType;
            if (SessionFlow?.BackupType != null)
                return SessionFlow.BackupType;
            else if (Session?.SessionType != null)
                return Session.SessionType;
            return this.SessionError?.SessionType;
        }

        /// <summary>
        /// Applies only the type filter; NeedProcessByStatus is not consulted.
        /// </summary>
        public bool NeedProcess()
        {
            return NeedProcessByType();
        }

        /// <summary>
        /// A positive omnidb byte size wins; otherwise a positive advanced-session DataWritten is
        /// multiplied by 1024 three times. Anything else gives 0.
        /// </summary>
        internal long DataWritten()
        {
            if (this.SessionOmnidb != null)
                if (this.SessionOmnidb.ObjectSizeBytes > 0)
                    return this.SessionOmnidb.ObjectSizeBytes ?? 0;

            if (this.SessionAdv?.DataWritten > 0)
                return (long)(this.SessionAdv.DataWritten * 1024 * 1024 * 1024);
            else return 0;
        }

        /// <summary>
        /// Accepts only the five listed statuses, in any case; "InProgress" is not among them. An
        /// entry with no status reads as "Failed" and passes.
        /// </summary>
        public bool NeedProcessByStatus()
        {
            var status = this.Status().ToLower();
            return  status.CompareTo("completed") == 0 ||
                    status.CompareTo("completedwitherrors") == 0 ||
                    status.CompareTo("completedwithfailures") == 0 ||
                    status.CompareTo("failed") == 0 || 
                    status.CompareTo("running") == 0;
        }

        public bool NeedProcessByType()
        {
            // An entry whose records give no type is not processed.
            var type = this.SessionType()?.ToLower() ?? "";
            // The comparison ignores case but does not trim, so " backup" is rejected.
            return  type.CompareTo("backup") == 0 || 
                    type.CompareTo("consolidation") == 0 || 
                    type.CompareTo("copy") == 0 || 
                    type.CompareTo("replication") == 0 || 
                    type.CompareTo("restore") == 0; 
        }

        internal string Duration()
        {
            if (SessionAdv != null)
                return SessionAdv.Duration;
            return null;
        }

        /// <summary>
        /// Returns the omnidb finish time, then the first resolution's time, then the advanced
        /// session's end time, then the flow's; otherwise null. The time zone affects only the
        /// omnidb and resolution conversions.
        /// </summary>
        internal DateTime? EndTime(TimeZoneInfo timeZoneInfo)
        {
            if (this.SessionOmnidb != null)
                if (this.SessionOmnidb.Finished?.Length > 0)
                    return this.SessionOmnidb.FinishedDateTime(timeZoneInfo);

            if (this.ErrorsResolution?.Count > 0)
                return this.ErrorsResolution[0].HappenAt(timeZoneInfo);
            if (this.SessionAdv?.EndTime != null)
                return this.SessionAdv.EndTime;
            else if (this.SessionFlow?.EndTime != null)
                return this.SessionFlow.EndTime;
            return null;
        }

        /// <summary>
        /// The error start time is taken early only when resolutions exist. For a flow entry, the
        /// value returned is the flow's EndTime.
        /// </summary>
        internal DateTime? SessionStarted(TimeZoneInfo timeZoneInfo)
        {
            if (this.SessionOmnidb != null)
                if (this.SessionOmnidb.StartedAt?.Length > 0)
                    return this.SessionOmnidb.StartedAtDateTime(timeZoneInfo);

            if (this.ErrorsResolution?.Count > 0 && this.SessionError?.StartTime != null)
                return this.SessionError?.StartTime;
            if (SessionAdv?.SessionStarted != null) return SessionAdv.SessionStarted;
            if (this.Session?.StartTime != null) return Session.StartTime;
            if (this.SessionFlow?.EndTime != null) return this.SessionFlow.EndTime;
            return this.SessionError?.StartTime;
        }

        /// <summary>
        /// Matches "InProgress" in any case, but not "running".
        /// </summary>
        public bool IsInProgress()
        {
            return Status().ToLower().CompareTo("inprogress") == 0;
        }

        /// <summary>
        /// Tries the flow sub-status, then the advanced session, then the plain session, then the
        /// parent's first session status, skipping empty strings. With none available the entry
        /// reads as "Failed", which HasFailed and NeedProcessByStatus then act on.
        /// </summary>
        internal string Status()
        {
            if (this.SessionFlow?.SubStatus?.Length > 0)
                return SessionFlow.SubStatus;

            if (this.SessionAdv?.Status?.Length > 0)
                return SessionAdv.Status;

            if (this.Session?.Status?.Length > 0)
                return Session.Status;

            if (this.Parent?.FirstSessionStatus()?.Status?.Length > 0)
                return Parent.FirstSessionStatus()?.Status;
           

            return BackupSession.SessionStatus.Failed.ToString();
        }

        /// <summary>
        /// Pairs each error child of the parent with every resolution that error reports as related
        /// to this entry's advanced session. Parent must be non-null on this path.
        /// </summary>
        internal List<Tuple<SessionError, ErrorResolution>> FindErrorsRelatedTo()
        {
            var errors = new List<Tuple<SessionError, ErrorResolution>>();
            // Only session-based entries search the parent's errors for related ones; others return an
            // empty list.
            if (this.SessionAdv != null)
            {
                foreach (var error in Parent.ErrorChildren)
                foreach (var er in error.FindErrorsResolutionsRelatedTo(SessionAdv))
                {
                    errors.Add(new Tuple<SessionError, ErrorResolution>(error, er));
                }
            }
            return errors;
        }

        /// <summary>
        /// Searches one given error only and returns its resolutions without the error; the result
        /// is empty for entries with no advanced session.
        /// </summary>
        internal List<ErrorResolution> FindErrorsRelatedTo(SessionError s)
        {
            var errors = new List<ErrorResolution>();
            if (this.SessionAdv != null)
            {
                foreach (var er in s.FindErrorsResolutionsRelatedTo(SessionAdv))
                {
                    errors.Add(er);
                }
            }
            return errors;
        }
    }
}
