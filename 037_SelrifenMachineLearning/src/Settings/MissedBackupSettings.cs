/*
 * Adds the settings of the missed-backup service, fixed as service 2, to the shared backup
 * settings. The constructor reads each one from ConfigParamDAL after the base constructor has read
 * the shared values.
 */
using DAL;
using Utils = Common.Utils;

#nullable disable

namespace Selrifen.MachineLearning.Settings
{
    public class MissedBackupSettings : AIBackupSettings
    {
        public readonly int IntervalDaysToRetryTraining;
        public readonly int DaysToLookback;
        public readonly int MinWeeksForMissingJobs;
        public readonly int ConsecutiveJobsDaysForDailyBackups;
        public readonly int MinConfidenceLevel;
        public readonly int MinJobsToGenerateModel;
        public readonly int DaysToPredict;
        public readonly int ServiceId = 2;
        public readonly string ServiceName = "AIMissedBackups";
        /// <summary>
        /// Matches the MissedBackups type that AIBackupSettings keeps when it filters models.
        /// </summary>
        public readonly string ModelType = "MissedBackups";

        /// <summary>
        /// base() runs first, so shared settings such as SqlTimeOut are already loaded when these
        /// are read.
        /// </summary>
        public MissedBackupSettings() : base()
        {
            DaysToLookback = GetDaysToLookback();
            IntervalDaysToRetryTraining = Utils.ToInt(ConfigParamDAL.GetConfigParam("MissedBackupDaysToRetryTraining"), 13);
            MinJobsToGenerateModel = Utils.ToInt(ConfigParamDAL.GetConfigParam("MissedBackupsMinJobsToGenerateModel"), 30);
            DaysToPredict = Utils.ToInt(ConfigParamDAL.GetConfigParam("MissedBackupsDaysToGetJobsToBePredicted"), 3);
            MinWeeksForMissingJobs = Utils.ToInt(ConfigParamDAL.GetConfigParam("MissedBackupsDaysMinWeeksForMissingJobs"), 4);
            ConsecutiveJobsDaysForDailyBackups = Utils.ToInt(ConfigParamDAL.GetConfigParam("MissedBackupsDaysConsecutiveJobsDaysForDailyBackups"), 7);
            MinConfidenceLevel = Utils.ToInt(ConfigParamDAL.GetConfigParam("MissedBackupMinConficenceLevel"), 85);
        }

        private int GetDaysToLookback()
        {
            // 12 * 7 is 84 days, twelve weeks.
            var DaysToLookback = Utils.ToInt(ConfigParamDAL.GetConfigParam("MissedBackupDaysToLookback"), 12 * 7);
            return DaysToLookback;
        }
    }



}
