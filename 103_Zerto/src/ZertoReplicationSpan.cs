/*
 * Aggregates replication jobs into one span for each completion hour, client, asset and canonical
 * level, keyed by the string GetSpanKey builds. The constructor fixes the key and the start and
 * completion bounds from a first job. ApplyReplication then widens those bounds, adds bytes, and
 * counts each job as a success or a failure, moving the span type between NotSet, Success, Failure
 * and Partial. ConvertAndCreateRepositorySpan and BackupForCommit read the totals out;
 * BackupForCommit writes them onto the job the span was built from.
 */
using System;
using System.Linq;
using System.Text;
using Selrifen.ManagedAPI;
namespace Zerto
{ 
    public class ZertoReplicationSpan
    {

        /// <summary>
        /// Set once from the first job's completion hour. Jobs applied later are not compared
        /// against it.
        /// </summary>
        private string _key;
        public string SpanKey { get { return _key; } }

        // We keep a reference job for populating the stuff we do not sum
        private BackupJob _referenceJob;

        private string _client;
        private string _asset;
        private string _canonicalLevel;

        /// <summary>
        /// Unix millisecond bounds. The start bounds come from StartDate, and the completion bounds
        /// from StartDate plus JobDuration.
        /// </summary>
        private long? _minStartTimeUnixMs;
        private long? _maxStartTimeUnixMs;



        private long? _minCompleteTimeUnixMs;
        private long? _maxCompleteTimeUnixMs;

        private long _totalBytesReplicated;
        public long TotalBytesReplicated { get { return _totalBytesReplicated; } }

        private long _totalDurationMs;

        /// <summary>
        /// Starts as NotSet and changes only in ApplySuccessfulReplication and
        /// ApplyFailedReplication.
        /// </summary>
        private ReplicationSpanType _spanType;

        private int _success_count;
        public int SuccessCount { get { return _success_count; } }

        private int _failure_count;
        public int FailureCount { get { return _failure_count; } }

        public string ClientName { get { return _client; } }
        public string Asset { get { return _asset; } }
        public string CanonicalLevel { get { return _canonicalLevel; } }


        public DrReplicationSpan ConvertAndCreateRepositorySpan()
        {
            // ReplicationCount is successes plus failures. DurationSeconds covers earliest start
            // to latest completion, and the cast applies to the millisecond difference before
            // dividing: 1,000,000 to 4,600,000 ms gives 3,600,000 ms, or 3600 s.
            DrReplicationSpan  managedReplicationSpan = new DrReplicationSpan()
            {
                Key = _key,
                ReplicationCount = SuccessCount + FailureCount,
                ClientName = ClientName,
                AssetName = Asset,
                CanonicalLevel = CanonicalLevel,
                FirstJobDateTimeUtc = _minStartTimeUnixMs,
                LastJobCompleteTimeUtc = _maxCompleteTimeUnixMs,
                DurationSeconds = (int)(_maxCompleteTimeUnixMs - _minStartTimeUnixMs) / 1000,
                JobStatus = _spanType.ToString(),
                SpanSuccessCount = this._success_count,
                SpanFailureCount = this._failure_count,
                BytesReplicated = _totalBytesReplicated
            };

            return managedReplicationSpan;
        }



        public BackupJob BackupForCommit()
        {
            // Fills the reference job with the span's total bytes, its overall duration from
            // earliest start to latest completion, and its earliest start.
            BackupJob backupJob = this._referenceJob;

            backupJob.BytesBackedUp = this._totalBytesReplicated;
            backupJob.JobDuration = _maxCompleteTimeUnixMs - _minStartTimeUnixMs;
            backupJob.StartDate = this._minStartTimeUnixMs;// these dates are the spans dates
            // ------
            // Generate job events for success/fail ahead of time to judge level of backup
            // ------
            if(SuccessCount > 0)
            {
                // A partial span gets both summary events, each dated to the span start. The
                // success event carries zero errors and ErrorSet 0.
                BackupEvent successEvent = new BackupEvent();
                successEvent.EventDate = backupJob.StartDate;
                successEvent.MessageText = String.Format("Successfully ran {0} replications during this time span", SuccessCount);
                successEvent.ErrorCount = 0;
                successEvent.ErrorSet = 0;

                backupJob.BackupEvent.Add(successEvent);
            }

            if(FailureCount > 0)
            {
                // The failure event carries the failure count as ErrorCount and ErrorSet 2.
                BackupEvent failEvent = new BackupEvent();
                failEvent.EventDate = backupJob.StartDate;
                failEvent.MessageText = String.Format("{0} replications failed during this time span", FailureCount);
                failEvent.ErrorCount = FailureCount;
                failEvent.ErrorSet = 2;

                backupJob.BackupEvent.Add(failEvent);
            }

            // Zerto has no objects, copies, datasets

            return backupJob;
        }

        /// <summary>
        /// The first job sets the key and the bounds but is not counted: counts, bytes and type
        /// start empty. It adds to them only if it is also passed to ApplyReplication.
        /// </summary>
        public ZertoReplicationSpan(BackupJob replication)
        {
            _key = this.InitSpan(replication);
            _spanType = ReplicationSpanType.NotSet;
            _totalBytesReplicated = 0;
            _success_count = 0;
            _failure_count = 0;
            _referenceJob = replication;
        }

        /// <summary>
        /// Initialize the span and apply the first replication to it.
        /// </summary>
        /// <param name="replication"></param>
        public String InitSpan(BackupJob replication)
        {
            // A job without StartDate cannot be placed in an hour, so it is rejected. A missing
            // JobDuration counts as zero.
            if (replication.StartDate == null)
                throw new ApplicationException("Error: Attempted to add a replication with no start date to the replication spans");

            long endDateMs = (long)replication.StartDate + (long)(replication.JobDuration ?? 0);

            // The hour comes from the completion time in whole seconds, read as UTC clock time. A
            // job starting at 0 ms that runs 5,400,000 ms ends at 5,400 s, which is 01:30, so its
            // hour field is 1.
            DateTime dateTime = DateTimeOffset.FromUnixTimeSeconds(endDateMs / 1000).DateTime;
            byte hour = (byte)dateTime.Hour;
            byte day = (byte)dateTime.Day;
            byte month = (byte)dateTime.Month;
            ushort year = (ushort)dateTime.Year;

            string client = replication.ClientName;
            string asset = replication.TargetName;
            // CanonicalLevel becomes text through ToString, and that text is both stored and used
            // in the key.
            string level = replication.CanonicalLevel.ToString();

            _client = client;
            _asset = asset;
            _canonicalLevel = level;

            _minStartTimeUnixMs = replication.StartDate;
            _maxStartTimeUnixMs = replication.StartDate;

            _minCompleteTimeUnixMs = endDateMs;
            _maxCompleteTimeUnixMs = endDateMs;


            return GetSpanKey(hour, day, month, year, client, asset, level);
        }

        /// <summary>
        /// Apply successful replication to the replication span stats
        /// </summary>
        /// <param name="replication"></param>
        private void ApplySuccessfulReplication(BackupJob replication)
        {
            // A success sets the type only when it is NotSet, or turns Failure into Partial;
            // Success and Partial stay unchanged. So success, failure, success gives Success, then
            // Partial, then Partial, with counts 2 and 1.
            switch (_spanType)
            {
                case ReplicationSpanType.NotSet:
                    _spanType = ReplicationSpanType.Success;
                    break;
                case ReplicationSpanType.Failure:
                    _spanType = ReplicationSpanType.Partial;
                    break;
            }

            _success_count++;
        }

        private void ApplyFailedReplication(BackupJob replication)
        {
            // Mirror of the success case: NotSet becomes Failure, Success becomes Partial, and the
            // other types stay.
            switch (_spanType)
            {
                case ReplicationSpanType.NotSet:
                    _spanType = ReplicationSpanType.Failure;
                    break;
                case ReplicationSpanType.Success:
                    _spanType = ReplicationSpanType.Partial;
                    break;
            }

            _failure_count++;
        }
        public void ApplyReplication(BackupJob replication)
        {
            // Same start-date rule as InitSpan. No check is made that this job's key matches
            // SpanKey.
            if (replication.StartDate == null)
                throw new ApplicationException("Zerto: Invalid data, replication start date not set");
            long jobDuration = (long)(replication.JobDuration ?? 0);

            long endDateMs = (long)replication.StartDate + jobDuration;
            DateTimeOffset endDateTimeOffset = DateTimeOffset.FromUnixTimeSeconds(endDateMs / 1000);

            DateTime dateTime = endDateTimeOffset.DateTime;

            // An else-if is enough because the minimum never exceeds the maximum: both start
            // equal, so a value below the minimum cannot also be above the maximum.
            if (replication.StartDate < _minStartTimeUnixMs)
                _minStartTimeUnixMs = replication.StartDate;
            else if (replication.StartDate > _maxStartTimeUnixMs)
                _maxStartTimeUnixMs = replication.StartDate;

            if (endDateMs < _minCompleteTimeUnixMs)
                _minCompleteTimeUnixMs = endDateMs;
            else if (endDateMs > _maxCompleteTimeUnixMs)
                _maxCompleteTimeUnixMs = endDateMs;

            if(replication.JobDuration != null)
                _totalDurationMs += (long)replication.JobDuration;

            // A null or non-positive byte count adds nothing.
            if(replication.ByteCount != null && replication.ByteCount > 0)
                _totalBytesReplicated += (long)replication.ByteCount;
            
            // A job counts as failed only when ErrorCount is above zero. Null or zero counts as a
            // success.
            if(replication.ErrorCount != null && replication.ErrorCount > 0)
            {
                this.ApplyFailedReplication(replication);
            }
            else
            {
                this.ApplySuccessfulReplication(replication);
            }

        }

        public static String GetSpanKey(BackupJob replication)
        {
            // Builds the same key as InitSpan without creating a span, so a job can be matched
            // against existing span keys.
            if (replication.StartDate == null)
                throw new ApplicationException("Error: GetSpanKey Attempted to add a replication with no start date");

            long endDateMs = (long)replication.StartDate + (long)(replication.JobDuration ?? 0);

            DateTime dateTime = DateTimeOffset.FromUnixTimeSeconds(endDateMs / 1000).DateTime;
            byte hour = (byte)dateTime.Hour;
            byte day = (byte)dateTime.Day;
            byte month = (byte)dateTime.Month;
            ushort year = (ushort)dateTime.Year;

            
            return GetSpanKey(hour, day, month, year, replication.ClientName, replication.TargetName, replication.CanonicalLevel.ToString()); 
        }

        // This function constructs a span key based on the components combined
        public static String GetSpanKey(byte hour, byte day, byte month, ushort year, String client, String asset, String canonicalLevel)
        {
            // Fields are joined with underscores in the order hour, day, month, year, client,
            // asset, level, without zero padding, so hour 1 gives "1_" rather than "01_".
            // Underscores inside a client or asset name are not escaped.
            StringBuilder builder = new StringBuilder();
            builder.Append(hour).Append("_");
            builder.Append(day).Append("_");
            builder.Append(month).Append("_");
            builder.Append(year).Append("_");
            builder.Append(client).Append("_");
            builder.Append(asset).Append("_");
            builder.Append(canonicalLevel);

            return builder.ToString();
        }

    }
}
