/*
 * Indexes time-zone rows by id and by name, and picks out the UTC, local-machine and backup-server
 * entries while loading. Create replaces a static instance that GetInstance returns, so
 * GetInstance gives null until Create has run. Lookups return null for unknown ids or names.
 * GetReportTimeZone chooses a report's zone from its id, from an option, or from the backup-server
 * default.
 */
using System;
using System.Collections.Generic;
using AlvaNix.BrDbo;
using AlvaNix.BrGlobals;

namespace AlvaNix.Common
{
    /// <summary>
    /// Represents the list of time zones.
    /// Also contains the logic to pick a time zone based on the server timezone.
    /// </summary>
    public class TBcTimeZones : IBcTimeZones
    {
        /// <summary>
        /// Classic Singleton pattern
        /// </summary>
        private static TBcTimeZones _instance;

        /// <summary>
        /// Both maps hold only supported rows, and Add throws ArgumentException on a repeated id or
        /// name, which stops the whole load.
        /// </summary>
        private Dictionary<int, TBcTimeZone> _timeZoneById = new Dictionary<int, TBcTimeZone>();
        private Dictionary<string, TBcTimeZone> _timeZoneByName = new Dictionary<string, TBcTimeZone>();

        protected TBcTimeZones(IEnumerable<IBrRecord> records)
        {
            foreach (IBrRecord zoneRecord in records)
            {
                var tzone = new TBcTimeZone(zoneRecord);
                if (tzone.TimeZoneName != TBcTimeZone._UnsupportedDotNetTimezone)
                {
                    _timeZoneById.Add(tzone.TimeZoneId, tzone);
                    _timeZoneByName.Add(tzone.TimeZoneName, tzone);

                    // Find UTC
                    if (tzone.StandardBias == 0 && tzone.TimeZoneDotNetName.StartsWith("GMT"))
                    {
                        // Any zero-bias row whose .NET name starts with GMT qualifies. If several
                        // do, the last one read wins, and if none do, Utc stays null.
                        this.Utc = tzone;
                    }

                    // Find Local
                    if (tzone.TimeZoneDotNetName == TimeZoneInfo.Local.StandardName)
                    {
                        // Compared with the local zone's StandardName, the standard-time name
                        // rather than its Id, and when nothing matches, Local stays null.
                        this.Local = tzone;
                    }

                    // Find Backup Server
                    if (tzone.TimeZoneId == 200)
                    {
                        // Without a row with id 200, BackupServer and therefore Default are null.
                        this.BackupServer = tzone;
                    }
                }
            }
        }

        public static IBcTimeZones Create(IEnumerable<IBrRecord> records)
        {
            // Each call replaces the shared instance, and references taken earlier keep the old
            // data.
            _instance = new TBcTimeZones(records);
            return _instance;
        }

        public static IBcTimeZones GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Coordinated Universal Time
        /// </summary>
        public IBcTimeZone Utc { get; private set; }

        /// <summary>
        /// The time zone matching the local time zone of the machine
        /// </summary>
        public IBcTimeZone Local { get; private set; }

        /// <summary>
        /// The time zone that this server is configured to use
        /// </summary>
        public IBcTimeZone BackupServer { get; private set; }

        public IBcTimeZone Default
        {
            get
            {
                return BackupServer;
            }
        }

        public IBcTimeZone GetTimeZoneById(int timeZoneId)
        {
            TBcTimeZone timeZone = null;
            _timeZoneById.TryGetValue(timeZoneId, out timeZone);
            return timeZone;
        }

        public IBcTimeZone GetTimeZoneByName(string timeZoneName)
        {
            TBcTimeZone timeZone = null;
            _timeZoneByName.TryGetValue(timeZoneName, out timeZone);
            return timeZone;
        }

        public IBcTimeZone GetReportTimeZone(int? reportTimeZoneId)
        {
            // A null id gives Default, and 0 uses the HtmlReportTimeZone option when it is
            // positive, else Default. Any other id is looked up directly: id 0 with option 5
            // returns zone 5, and an unknown id returns null rather than Default.
            IBcTimeZone timeZone = Default;

            if (reportTimeZoneId.HasValue)
            {
                if (reportTimeZoneId.Value == 0)
                {
                    var optionTimeZone = BrGlobalVariables.GetOptionValue<int>(TBrOptionCode.HtmlReportTimeZone);
                    if (optionTimeZone > 0)
                    {
                        timeZone = GetTimeZoneById(optionTimeZone);
                    }
                }
                else
                {
                    timeZone = GetTimeZoneById(reportTimeZoneId.Value);
                }
            }
            
            return timeZone;
        }


    }
}
