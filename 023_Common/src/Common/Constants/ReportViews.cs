/*
 * Names of report views; each value is its constant name without the View suffix, e.g.
 * HealthProtectedBytesView holds "HealthProtectedBytes".
 */
namespace Common.Constants
{
    public class ReportViews // result set processing depends on xml tags, if you change report view names also change report definition
    {
        /// <summary>
        /// Values are matched as exact text, so the lower-case v in vCenter must stay as written.
        /// </summary>
        public const string vCenterVMBackupActivityView = "vCenterVMBackupActivity";
        public const string HealthProtectedBytesView = "HealthProtectedBytes";
        public const string HealthCheckBackupActivityView = "HealthCheckBackupActivity";
        public const string vCenterVMBackupFailuresView = "vCenterVMBackupFailures";
        public const string vCenterVMRecoveryPointsView = "vCenterVMRecoveryPoints";
        public const string HealthCheckBackupFailuresView = "HealthCheckBackupFailures";
        public const string HealthCheckRestoreActivityView = "HealthCheckRestoreActivity";
        public const string HealthCheckRestoreFailuresView = "HealthCheckRestoreFailures";
        public const string HealthCheckConsecutiveFailuresView = "HealthCheckConsecutiveFailures";
    }
}
