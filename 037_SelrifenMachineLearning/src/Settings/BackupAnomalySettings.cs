/*
 * Adds the settings of the backup anomaly service, fixed as service 1 with model name Anomalies,
 * to the shared backup settings. The constructor reads each tuning value from ConfigParamDAL after
 * the base constructors have read the shared ones.
 */
using DAL;
using System.Data.SqlTypes;
using System.Net.NetworkInformation;
using Utils = Common.Utils;

#nullable disable
namespace Selrifen.MachineLearning.Settings
{
    public class BackupAnomalySettings : AIBackupSettings
    {
        public readonly int IntervalDaysToRetryTraining;
        public readonly int IntervalDaysToTryABetterActiveModel;
        public readonly int DaysToGetBackupJobsToBePredicted;
        public readonly int MinimumBackupJobsToGenerateModel;
        public readonly double BackupAnomalyDetectionThreshold;
        public readonly int BackupAnomalyDetectionDefaultDays;
        public readonly int ConfidenceLevelToClassifyAsAnomaly;
        public readonly int ServiceId = 1;
        public readonly string ServiceName = "AIBackupAnomaly";
        public readonly string ModelName = "Anomalies";
        public readonly int MinAnomalyCases = 2;

        public BackupAnomalySettings()
        {
            BackupAnomalyDetectionDefaultDays = Utils.ToInt(ConfigParamDAL.GetConfigParam("BackupAnomalyDetectionDays"), -90);
            // Unlike the integer values, this one goes through double.Parse under the current
            // culture. 2.5 is used only when the key returns null, and text that is not a number
            // throws.
            BackupAnomalyDetectionThreshold = double.Parse(ConfigParamDAL.GetConfigParam("BackupAnomalyDetectionThreshold") ?? "2.5");
            MinimumBackupJobsToGenerateModel = Utils.ToInt(ConfigParamDAL.GetConfigParam("BackupAnomalyMinJobsToGenerateModel"), 20);
            DaysToGetBackupJobsToBePredicted = Utils.ToInt(ConfigParamDAL.GetConfigParam("BackupAnomalyDaysToGetJobsToBePredicted"), 3);
            IntervalDaysToTryABetterActiveModel = Utils.ToInt(ConfigParamDAL.GetConfigParam("BackupAnomalyDaysToTryABetterActiveModel"), 0);
            IntervalDaysToRetryTraining = Utils.ToInt(ConfigParamDAL.GetConfigParam("BackupAnomalyDaysToRetryTraining"), 13);
            // An integer on the same scale as the 85 passed here, not a 0 to 1 fraction.
            ConfidenceLevelToClassifyAsAnomaly = Utils.ToInt(ConfigParamDAL.GetConfigParam("ConfidenceLevelToClassifyAsAnomaly"), 85);
        }
    }
}
