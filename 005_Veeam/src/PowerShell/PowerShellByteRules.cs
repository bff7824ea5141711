/*
 * Holds the rules that choose byte values and decide when fallback sources may fill them. The
 * selectors return the first positive value in a fixed preference order, treating null, zero and
 * negative values as absent. FindRpBytes picks an RpBytesRecord for a job by job id, creation-time
 * window and client name. ApplyRpBytes and ApplyRpProtectedBytesOnly then copy its sizes into
 * BackupJob fields that are still zero. The boolean predicates gate those steps:
 * ShouldAttemptRpLookup decides whether a lookup is worth doing, and DetermineRpByteFallbackMode
 * decides how much RP data may be applied. The VMware and single-task predicates are used by
 * PowerShellByteResolver to override session or task bytes.
 */
using System;
using System.Collections.Generic;
using Selrifen.ManagedAPI;

namespace Veeam.PowerShell
{
    internal static class PowerShellByteRules
    {
        /// <summary>
        /// Transferred bytes are preferred, then processed. For example, processed 900 and
        /// transferred 0 give 900; both null gives 0.
        /// </summary>
        internal static long SelectByteCount(long? processedSize, long? transferredSize)
        {
            var transferred = transferredSize.GetValueOrDefault();
            if (transferred > 0)
            {
                return transferred;
            }

            var processed = processedSize.GetValueOrDefault();
            if (processed > 0)
            {
                return processed;
            }

            return 0;
        }

        /// <summary>
        /// Same order as the two-argument form, with the total size as a third choice.
        /// </summary>
        internal static long SelectByteCount(long? processedSize, long? transferredSize, long? totalSize)
        {
            var transferred = transferredSize.GetValueOrDefault();
            if (transferred > 0)
            {
                return transferred;
            }

            var processed = processedSize.GetValueOrDefault();
            if (processed > 0)
            {
                return processed;
            }

            var total = totalSize.GetValueOrDefault();
            if (total > 0)
            {
                return total;
            }

            return 0;
        }

        /// <summary>
        /// Uses the same preference as the two-argument SelectByteCount, so both fields agree when
        /// fed the same inputs.
        /// </summary>
        internal static long SelectBytesBackedUp(long? processedSize, long? transferredSize)
        {
            var transferred = transferredSize.GetValueOrDefault();
            if (transferred > 0)
            {
                return transferred;
            }

            var processed = processedSize.GetValueOrDefault();
            if (processed > 0)
            {
                return processed;
            }

            return 0;
        }

        /// <summary>
        /// Three-argument form; the total size is used when neither transferred nor processed is
        /// positive.
        /// </summary>
        internal static long SelectBytesBackedUp(long? processedSize, long? transferredSize, long? totalSize)
        {
            var transferred = transferredSize.GetValueOrDefault();
            if (transferred > 0)
            {
                return transferred;
            }

            var processed = processedSize.GetValueOrDefault();
            if (processed > 0)
            {
                return processed;
            }

            var total = totalSize.GetValueOrDefault();
            if (total > 0)
            {
                return total;
            }

            return 0;
        }

        /// <summary>
        /// Reverse preference: total before processed. For example, total 0 and processed 400 give
        /// 400.
        /// </summary>
        internal static long SelectBytesProtected(long? totalSize, long? processedSize)
        {
            var total = totalSize.GetValueOrDefault();
            if (total > 0)
            {
                return total;
            }

            var processed = processedSize.GetValueOrDefault();
            if (processed > 0)
            {
                return processed;
            }

            return 0;
        }

        /// <summary>
        /// Returns null for a null map, an empty job id, an unknown id or an empty candidate list.
        /// </summary>
        internal static RpBytesRecord FindRpBytes(
            Dictionary<string, List<RpBytesRecord>> rpBytesByJobId,
            string jobId,
            string clientName,
            DateTime windowStart,
            DateTime windowEnd,
            bool allowSingleCandidateFallback = false)
        {
            if (rpBytesByJobId == null || string.IsNullOrEmpty(jobId))
            {
                return null;
            }

            if (!rpBytesByJobId.TryGetValue(jobId, out var candidates) || candidates.Count == 0)
            {
                return null;
            }

            // Widens the window by five minutes on each side. A 10:00–10:30 window accepts
            // creation times from 9:55 to 10:35 inclusive.
            var tolerance = TimeSpan.FromMinutes(5);
            var lo = windowStart - tolerance;
            var hi = windowEnd + tolerance;
            var hasClientName = !string.IsNullOrEmpty(clientName);

            RpBytesRecord bestMatch = null;
            long bestDelta = long.MaxValue;
            RpBytesRecord singleCandidateInWindow = null;
            var inWindowCandidateCount = 0;

            foreach (var candidate in candidates)
            {
                // Candidates with an unset creation time are never matched.
                if (candidate.CreationTime == DateTime.MinValue)
                {
                    continue;
                }

                if (candidate.CreationTime < lo || candidate.CreationTime > hi)
                {
                    continue;
                }

                // Counts every in-window candidate whatever its name and remembers the first, for
                // use when no name matches.
                if (allowSingleCandidateFallback)
                {
                    inWindowCandidateCount++;
                    if (inWindowCandidateCount == 1)
                    {
                        singleCandidateInWindow = candidate;
                    }
                }

                // With an empty clientName every in-window candidate qualifies. The candidate
                // nearest windowEnd wins, and on a tie the earlier one in the list stays because
                // the comparison is strict.
                if (!hasClientName || string.Equals(candidate.Name, clientName, StringComparison.OrdinalIgnoreCase))
                {
                    var delta = Math.Abs((candidate.CreationTime - windowEnd).Ticks);
                    if (delta < bestDelta)
                    {
                        bestMatch = candidate;
                        bestDelta = delta;
                    }
                }
            }

            if (bestMatch != null)
            {
                return bestMatch;
            }

            // If no name matched and exactly one candidate fell in the window, that candidate is
            // returned. Two or more give null.
            return allowSingleCandidateFallback && inWindowCandidateCount == 1
                ? singleCandidateInWindow
                : null;
        }

        internal static void ApplyRpBytes(BackupJob job, RpBytesRecord rp)
        {
            if (rp == null)
            {
                return;
            }

            // Prefers StoredSize, then BackupSize; if neither is positive, ByteCount is left
            // untouched.
            var rpBytes = rp.StoredSize > 0
                ? rp.StoredSize
                : (rp.BackupSize > 0 ? rp.BackupSize : 0);
            // A field is filled only when the job's value is exactly zero, so bytes already taken
            // from the session or task are never overwritten.
            if (rpBytes > 0 && job.ByteCount == 0)
            {
                job.ByteCount = rpBytes;
            }

            if (rp.BackupSize > 0 && job.BytesBackedUp == 0)
            {
                job.BytesBackedUp = rp.BackupSize;
            }

            if (rp.DataSize > 0 && job.BytesProtected == 0)
            {
                job.BytesProtected = rp.DataSize;
            }
        }

        /// <summary>
        /// Used in ProtectedOnly mode: fills BytesProtected from DataSize and leaves the other two
        /// fields alone.
        /// </summary>
        internal static void ApplyRpProtectedBytesOnly(BackupJob job, RpBytesRecord rp)
        {
            if (rp == null)
            {
                return;
            }

            if (rp.DataSize > 0 && job.BytesProtected == 0)
            {
                job.BytesProtected = rp.DataSize;
            }
        }

        /// <summary>
        /// Returns false when an input is missing or all three job values are already nonzero,
        /// since a lookup would change nothing.
        /// </summary>
        internal static bool ShouldAttemptRpLookup(BackupJob job, string jobId, string clientName, JobClassification jobClass)
        {
            if (job == null || string.IsNullOrWhiteSpace(jobId) || string.IsNullOrWhiteSpace(clientName))
            {
                return false;
            }

            if (job.BytesProtected != 0 && job.ByteCount != 0 && job.BytesBackedUp != 0)
            {
                return false;
            }

            if (jobClass == null)
            {
                return false;
            }

            // NAS job types are recognised by JobTypeName before the display label is checked.
            if (string.Equals(jobClass.JobTypeName, "NasBackup", StringComparison.OrdinalIgnoreCase)
                || string.Equals(jobClass.JobTypeName, "NasBackupCopy", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            var typeLabel = jobClass.TypeToString ?? string.Empty;
            if (string.Equals(typeLabel, "VMware Backup", StringComparison.OrdinalIgnoreCase)
                || string.Equals(typeLabel, "Hyper-V Backup", StringComparison.OrdinalIgnoreCase)
                || string.Equals(typeLabel, "Replication", StringComparison.OrdinalIgnoreCase)
                || string.Equals(typeLabel, "Backup Copy", StringComparison.OrdinalIgnoreCase)
                || string.Equals(typeLabel, "File Copy", StringComparison.OrdinalIgnoreCase)
                || IsEndpointAgent(jobClass))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Task overload: it also needs a single-task session and a synthetic algorithm.
        /// </summary>
        internal static bool ShouldUseVmwareSyntheticSessionBytes(JobClassification jobClass, string jobAlgo, SessionRecord session, TaskRecord task, bool isSingleTask)
        {
            if (!isSingleTask || jobClass == null || session == null || task == null)
            {
                return false;
            }

            if (!IsSyntheticAlgorithm(jobAlgo))
            {
                return false;
            }

            // Any positive task size means the task's own figures are kept and the session
            // override does not apply.
            if (task.ProcessedSize.GetValueOrDefault() > 0 || task.TotalSize.GetValueOrDefault() > 0 || task.TransferredSize.GetValueOrDefault() > 0)
            {
                return false;
            }

            return ShouldUseVmwareSessionBytesCore(jobClass, session);
        }

        internal static bool ShouldUseVmwareSmbSessionBytes(JobClassification jobClass, string effectiveRepoTypeDesc, SessionRecord session, TaskRecord task, bool isSingleTask)
        {
            if (!isSingleTask || jobClass == null || session == null || task == null)
            {
                return false;
            }

            if (!IsVmwareSmbEligible(jobClass, effectiveRepoTypeDesc))
            {
                return false;
            }

            return ShouldUseVmwareSessionBytesCore(jobClass, session);
        }

        internal static bool ShouldUseVmwareSyntheticSessionBytes(JobClassification jobClass, string jobAlgo, SessionRecord session)
        {
            if (!IsSyntheticAlgorithm(jobAlgo))
            {
                return false;
            }

            return ShouldUseVmwareSessionBytesCore(jobClass, session);
        }

        internal static bool ShouldUseVmwareSmbSessionBytes(JobClassification jobClass, string effectiveRepoTypeDesc, SessionRecord session)
        {
            if (!IsVmwareSmbEligible(jobClass, effectiveRepoTypeDesc))
            {
                return false;
            }

            return ShouldUseVmwareSessionBytesCore(jobClass, session);
        }

        /// <summary>
        /// Example: task total 1000, processed 0, transferred null and session transferred 250
        /// return true.
        /// </summary>
        internal static bool ShouldUseSingleTaskSessionTransferredFallback(SessionRecord session, TaskRecord task, bool isSingleTask)
        {
            if (!isSingleTask || session == null || task == null)
            {
                return false;
            }

            var taskProcessed = task.ProcessedSize.GetValueOrDefault();
            var taskTransferred = task.TransferredSize.GetValueOrDefault();
            var taskTotal = task.TotalSize.GetValueOrDefault();
            var sessionTransferred = session.InfoTransferred.GetValueOrDefault();

            if (taskProcessed > 0 || taskTransferred > 0)
            {
                return false;
            }

            if (taskTotal <= 0 || sessionTransferred <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// True for a failed NasBackupCopy session whose job has protected bytes but no count or
        /// backed-up bytes. The session must report a positive total and no processed or
        /// transferred bytes.
        /// </summary>
        internal static bool ShouldSuppressFailedNasBackupCopyProtectedBytes(SessionRecord session, JobClassification jobClass, BackupJob job)
        {
            if (session == null || jobClass == null || job == null)
            {
                return false;
            }

            if (!string.Equals(session.Result, "Failed", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (!string.Equals(jobClass.JobTypeName, "NasBackupCopy", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (job.ByteCount != 0 || job.BytesBackedUp != 0 || job.BytesProtected <= 0)
            {
                return false;
            }

            if (session.InfoProcessed.GetValueOrDefault() > 0 || session.InfoTransferred.GetValueOrDefault() > 0)
            {
                return false;
            }

            return session.InfoTotal.GetValueOrDefault() > 0;
        }

        /// <summary>
        /// True only for a successful session and task that were not already full, from an endpoint
        /// agent, whose RP record type is "Full".
        /// </summary>
        internal static bool ShouldPromoteEndpointAgentTaskToFullFromRp(
            SessionRecord session,
            TaskRecord task,
            JobClassification jobClass,
            RpBytesRecord rp)
        {
            if (session == null || task == null || jobClass == null || rp == null)
            {
                return false;
            }

            if (!string.Equals(session.Result, "Success", StringComparison.OrdinalIgnoreCase)
                || !string.Equals(task.Status, "Success", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (session.IsActiveFull || task.IsFullMode)
            {
                return false;
            }

            if (!IsEndpointAgent(jobClass))
            {
                return false;
            }

            if (!string.Equals(rp.RpType, "Full", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            return true;
        }

        internal static bool ShouldSuppressRpBytesForFailedEndpointNoData(
            SessionRecord session,
            TaskRecord task,
            JobClassification jobClass,
            BackupJob job)
        {
            if (session == null || jobClass == null || job == null)
            {
                return false;
            }

            if (!string.Equals(session.Result, "Failed", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // A null task skips both the status check and the task size check below.
            if (task != null && !string.Equals(task.Status, "Failed", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (!IsEndpointAgent(jobClass))
            {
                return false;
            }

            if (job.ByteCount != 0 || job.BytesBackedUp != 0 || job.BytesProtected != 0)
            {
                return false;
            }

            if (session.InfoProcessed.GetValueOrDefault() > 0
                || session.InfoRead.GetValueOrDefault() > 0
                || session.InfoTransferred.GetValueOrDefault() > 0
                || session.InfoTotal.GetValueOrDefault() > 0)
            {
                return false;
            }

            if (task != null
                && (task.ProcessedSize.GetValueOrDefault() > 0
                    || task.TransferredSize.GetValueOrDefault() > 0
                    || task.TotalSize.GetValueOrDefault() > 0))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Matches a non-failed endpoint job that has protected bytes but lacks count or backed-up
        /// bytes, with no read or transferred bytes reported.
        /// </summary>
        internal static bool ShouldSuppressRpTransferLikeBytesForEndpointProtectedOnly(
            SessionRecord session,
            TaskRecord task,
            JobClassification jobClass,
            BackupJob job)
        {
            if (session == null || jobClass == null || job == null)
            {
                return false;
            }

            if (!IsEndpointAgent(jobClass))
            {
                return false;
            }

            if (string.Equals(session.Result, "Failed", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (job.BytesProtected <= 0)
            {
                return false;
            }

            if (job.ByteCount != 0 && job.BytesBackedUp != 0)
            {
                return false;
            }

            var sessionRead = session.InfoRead.GetValueOrDefault();
            var sessionTransferred = session.InfoTransferred.GetValueOrDefault();
            // A null task counts as zero transferred bytes.
            var taskTransferred = task?.TransferredSize.GetValueOrDefault() ?? 0L;
            if (sessionRead > 0 || sessionTransferred > 0 || taskTransferred > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Applies only without a task, when the job has a count but no backed-up or protected
        /// bytes. The session must show processed bytes and nothing read or transferred.
        /// </summary>
        internal static bool ShouldSuppressRpBytesForEndpointSessionProcessedOnly(
            SessionRecord session,
            TaskRecord task,
            JobClassification jobClass,
            BackupJob job)
        {
            if (session == null || jobClass == null || job == null)
            {
                return false;
            }

            if (task != null)
            {
                return false;
            }

            if (!IsEndpointAgent(jobClass))
            {
                return false;
            }

            if (string.Equals(session.Result, "Failed", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (job.ByteCount <= 0 || job.BytesBackedUp != 0 || job.BytesProtected != 0)
            {
                return false;
            }

            if (session.InfoProcessed.GetValueOrDefault() <= 0)
            {
                return false;
            }

            if (session.InfoRead.GetValueOrDefault() > 0 || session.InfoTransferred.GetValueOrDefault() > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The first rule that matches decides the mode. Both suppressing checks run before the
        /// protected-only check; if none matches, every missing field may be filled.
        /// </summary>
        internal static RpByteFallbackMode DetermineRpByteFallbackMode(
            SessionRecord session,
            TaskRecord task,
            JobClassification jobClass,
            BackupJob job)
        {
            if (ShouldSuppressRpBytesForFailedEndpointNoData(session, task, jobClass, job))
            {
                return RpByteFallbackMode.None;
            }

            if (ShouldSuppressRpBytesForEndpointSessionProcessedOnly(session, task, jobClass, job))
            {
                return RpByteFallbackMode.None;
            }

            if (ShouldSuppressRpTransferLikeBytesForEndpointProtectedOnly(session, task, jobClass, job))
            {
                return RpByteFallbackMode.ProtectedOnly;
            }

            return RpByteFallbackMode.AllMissingBytes;
        }

        /// <summary>
        /// An endpoint agent is recognised either by JobTypeName or by any of three display labels.
        /// </summary>
        internal static bool IsEndpointAgent(JobClassification jobClass)
        {
            if (jobClass == null)
            {
                return false;
            }

            return string.Equals(jobClass.JobTypeName, "EpAgentBackup", StringComparison.OrdinalIgnoreCase)
                || string.Equals(jobClass.TypeToString, "Windows Agent Backup", StringComparison.OrdinalIgnoreCase)
                || string.Equals(jobClass.TypeToString, "Linux Agent Backup", StringComparison.OrdinalIgnoreCase)
                || string.Equals(jobClass.TypeToString, "Agent Backup", StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsVmwareBackup(JobClassification jobClass)
        {
            return jobClass != null && string.Equals(jobClass.TypeToString, "VMware Backup", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Both VMware override rules share this check: a "VMware Backup" class and all three
        /// session counters positive.
        /// </summary>
        private static bool ShouldUseVmwareSessionBytesCore(JobClassification jobClass, SessionRecord session)
        {
            if (!IsVmwareBackup(jobClass))
            {
                return false;
            }

            return HasSessionProcessedTransferredReadBytes(session);
        }

        private static bool IsSyntheticAlgorithm(string jobAlgo)
        {
            // Case-insensitive match against the literal as written; a null algorithm gives false.
            return string.Equals(jobAlgo, "Syntethic", StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsVmwareSmbEligible(JobClassification jobClass, string effectiveRepoTypeDesc)
        {
            if (!IsVmwareBackup(jobClass))
            {
                return false;
            }

            if (!string.Equals(effectiveRepoTypeDesc, "SMB", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // Copy targets and NAS job types are excluded even if they carry the VMware label.
            return !string.Equals(jobClass.JobTargetType, "Copy", StringComparison.OrdinalIgnoreCase)
                && !string.Equals(jobClass.JobTypeName, "NasBackup", StringComparison.OrdinalIgnoreCase)
                && !string.Equals(jobClass.JobTypeName, "NasBackupCopy", StringComparison.OrdinalIgnoreCase);
        }

        private static bool HasSessionProcessedTransferredReadBytes(SessionRecord session)
        {
            return session != null
                && session.InfoProcessed.GetValueOrDefault() > 0
                && session.InfoTransferred.GetValueOrDefault() > 0
                && session.InfoRead.GetValueOrDefault() > 0;
        }

        /// <summary>
        /// Tells the caller which RP fields it may fill: none, only protected bytes, or all
        /// still-zero fields.
        /// </summary>
        internal enum RpByteFallbackMode
        {
            None,
            ProtectedOnly,
            AllMissingBytes
        }
    }
}
