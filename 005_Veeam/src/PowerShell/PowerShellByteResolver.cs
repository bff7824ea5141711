/*
 * Turns one session record, or one task of a session, into three byte totals held in a
 * ByteResolution: ByteCount, BytesBackedUp and BytesProtected. Each path first fills the values
 * through the PowerShellByteRules selectors. It then runs a chain of override steps that write
 * into the same object, so a later step replaces what an earlier one set. The session path applies
 * the VMware override and then forces BytesProtected back to zero for job type 12003. The task
 * path applies two single-task session fallbacks before the VMware task override. Every call
 * builds and returns a new object, and no state is kept between calls.
 */
using Selrifen.ManagedAPI;

namespace Veeam.PowerShell
{
    internal static class PowerShellByteResolver
    {
        internal static ByteResolution ResolveSessionBytes(SessionRecord session, JobClassification jobClass, string jobAlgo, string effectiveRepoTypeDesc)
        {
            // For job type 12003, BytesBackedUp is the session's read bytes rather than the
            // selector's pick, and BytesProtected starts at zero.
            var isBackupKind = session.JobType == 12003;
            // GetValueOrDefault turns missing session counters into 0, so later checks treat null
            // and zero alike.
            var sessionTransferredBytes = session.InfoTransferred.GetValueOrDefault();
            var sessionProcessedBytes = session.InfoProcessed.GetValueOrDefault();
            var resolution = new ByteResolution
            {
                ByteCount = PowerShellByteRules.SelectByteCount(sessionProcessedBytes, sessionTransferredBytes),
                BytesBackedUp = isBackupKind
                    ? session.InfoRead.GetValueOrDefault()
                    : PowerShellByteRules.SelectBytesBackedUp(sessionProcessedBytes, sessionTransferredBytes),
                BytesProtected = isBackupKind
                    ? 0L
                    : PowerShellByteRules.SelectBytesProtected(session.InfoTotal, session.InfoProcessed)
            };

            ApplyVmwareSessionByteOverrides(resolution, jobClass, jobAlgo, effectiveRepoTypeDesc, session);
            if (isBackupKind)
            {
                // Set again after the override because the VMware override copies InfoProcessed
                // into BytesProtected; without this step a 12003 session could report nonzero
                // protected bytes.
                resolution.BytesProtected = 0L;
            }

            return resolution;
        }

        internal static ByteResolution ResolveTaskBytes(
            TaskRecord task,
            SessionRecord session,
            JobClassification jobClass,
            string jobAlgo,
            string effectiveRepoTypeDesc,
            bool isSingleTask)
        {
            // Only the "File Copy" class (any case) falls back to the task's total size. For
            // example, processed null, transferred 0 and total 500 give ByteCount 500 and
            // BytesBackedUp 500. A null jobClass compares null and counts as not File Copy.
            var isFileCopyJob = string.Equals(jobClass?.TypeToString, "File Copy", System.StringComparison.OrdinalIgnoreCase);
            var resolution = new ByteResolution
            {
                ByteCount = isFileCopyJob
                    ? PowerShellByteRules.SelectByteCount(task.ProcessedSize, task.TransferredSize, task.TotalSize)
                    : PowerShellByteRules.SelectByteCount(task.ProcessedSize, task.TransferredSize),
                BytesBackedUp = isFileCopyJob
                    ? PowerShellByteRules.SelectBytesBackedUp(task.ProcessedSize, task.TransferredSize, task.TotalSize)
                    : PowerShellByteRules.SelectBytesBackedUp(task.ProcessedSize, task.TransferredSize),
                BytesProtected = PowerShellByteRules.SelectBytesProtected(task.TotalSize, task.ProcessedSize)
            };

            // The order matters. The first fallback only acts when all three values are zero. The
            // second fills any single value that is still zero. The VMware override runs last and
            // replaces all three.
            ApplySingleTaskSessionByteFallback(resolution, session, isSingleTask);
            ApplySingleTaskSessionTransferredFallback(resolution, session, task, isSingleTask);
            ApplyVmwareTaskByteOverrides(resolution, jobClass, jobAlgo, effectiveRepoTypeDesc, session, task, isSingleTask);

            return resolution;
        }

        private static void ApplyVmwareSessionByteOverrides(
            ByteResolution resolution,
            JobClassification jobClass,
            string jobAlgo,
            string effectiveRepoTypeDesc,
            SessionRecord session)
        {
            // Either rule is enough. Both require a "VMware Backup" class and positive processed,
            // transferred and read counters on the session.
            if (PowerShellByteRules.ShouldUseVmwareSyntheticSessionBytes(jobClass, jobAlgo, session)
                || PowerShellByteRules.ShouldUseVmwareSmbSessionBytes(jobClass, effectiveRepoTypeDesc, session))
            {
                // The mapping differs from the selectors: transferred becomes the count, processed
                // becomes protected and read becomes backed-up.
                resolution.ByteCount = session.InfoTransferred.GetValueOrDefault();
                resolution.BytesProtected = session.InfoProcessed.GetValueOrDefault();
                resolution.BytesBackedUp = session.InfoRead.GetValueOrDefault();
            }
        }

        private static void ApplyVmwareTaskByteOverrides(
            ByteResolution resolution,
            JobClassification jobClass,
            string jobAlgo,
            string effectiveRepoTypeDesc,
            SessionRecord session,
            TaskRecord task,
            bool isSingleTask)
        {
            // The task overloads also require a single-task session and a non-null task. The
            // synthetic rule additionally requires every task size to be zero.
            if (PowerShellByteRules.ShouldUseVmwareSyntheticSessionBytes(jobClass, jobAlgo, session, task, isSingleTask)
                || PowerShellByteRules.ShouldUseVmwareSmbSessionBytes(jobClass, effectiveRepoTypeDesc, session, task, isSingleTask))
            {
                resolution.ByteCount = session.InfoTransferred.GetValueOrDefault();
                resolution.BytesProtected = session.InfoProcessed.GetValueOrDefault();
                resolution.BytesBackedUp = session.InfoRead.GetValueOrDefault();
            }
        }

        private static void ApplySingleTaskSessionByteFallback(ByteResolution resolution, SessionRecord session, bool isSingleTask)
        {
            // Acts only for a single-task session whose three values are all still zero after
            // selection.
            if (!isSingleTask || resolution.ByteCount != 0L || resolution.BytesBackedUp != 0L || resolution.BytesProtected != 0L)
            {
                return;
            }

            var sessionTransferred = session.InfoTransferred.GetValueOrDefault();
            var sessionRead = session.InfoRead.GetValueOrDefault();
            // Within the listed job type ranges, a positive read and processed session counter
            // wins. For example, JobType 4005, read 300 and processed 800 give ByteCount 800,
            // BytesBackedUp 300 and BytesProtected 800.
            if (((session.JobType >= 4000 && session.JobType <= 4021)
                 || (session.JobType >= 12000 && session.JobType <= 12010)
                 || session.JobType == 12100
                 || session.JobType == 12101)
                && sessionRead > 0L
                && session.InfoProcessed.GetValueOrDefault() > 0L)
            {
                resolution.ByteCount = session.InfoProcessed.GetValueOrDefault();
                resolution.BytesBackedUp = sessionRead;
                resolution.BytesProtected = session.InfoProcessed.GetValueOrDefault();
                return;
            }

            // Otherwise all values come from the session's transferred bytes. Protected bytes take
            // InfoTotal only when something was transferred; with transferred 0, all three stay
            // zero.
            resolution.ByteCount = sessionTransferred;
            resolution.BytesBackedUp = sessionTransferred;
            resolution.BytesProtected = sessionTransferred > 0L ? session.InfoTotal.GetValueOrDefault() : 0L;
        }

        private static void ApplySingleTaskSessionTransferredFallback(
            ByteResolution resolution,
            SessionRecord session,
            TaskRecord task,
            bool isSingleTask)
        {
            // The rule passes only when the task has no processed or transferred bytes but a
            // positive total, and the session transferred something.
            if (!PowerShellByteRules.ShouldUseSingleTaskSessionTransferredFallback(session, task, isSingleTask))
            {
                return;
            }

            // Each field is filled only if it is still zero, so values set by the earlier steps
            // are kept.
            if (resolution.ByteCount == 0L)
            {
                resolution.ByteCount = session.InfoTransferred.GetValueOrDefault();
            }

            if (resolution.BytesBackedUp == 0L)
            {
                resolution.BytesBackedUp = session.InfoTransferred.GetValueOrDefault();
            }

            if (resolution.BytesProtected == 0L)
            {
                // The gate guarantees a positive task total, so this picks task.TotalSize ahead of
                // the session's processed bytes.
                resolution.BytesProtected = PowerShellByteRules.SelectBytesProtected(task.TotalSize, session.InfoProcessed);
            }
        }

        /// <summary>
        /// Mutable holder; the override steps change it in place rather than returning new values.
        /// </summary>
        internal sealed class ByteResolution
        {
            internal long ByteCount { get; set; }
            internal long BytesBackedUp { get; set; }
            internal long BytesProtected { get; set; }
        }
    }
}
