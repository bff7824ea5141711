/*
 * Declares compile-time constants shared by the machine-learning code: model-type names, a model
 * folder path and training data folder name, service and setting names, model status strings, and
 * an enum of reports. The nested classes only group related names and hold no state.
 */
using System.ComponentModel;

namespace Selrifen.MachineLearning
{
    public static class Constants
    {
        public const string AnomalyJobDuration = "Anomaly_jobduration";
        public const string AnomalyByteCount = "Anomaly_bytecount";
        /// <summary>
        /// The verbatim string keeps the backslashes literal. Because it starts with a backslash,
        /// Windows treats it as rooted at the current drive rather than relative to the working
        /// folder.
        /// </summary>
        public const string ModelFolderPath = @"\DalneNo\MachineLearningModels";
        public const string TrainingDataPath = "TrainingData";
        
        public const string MissedBackups = "MissedBackups";

        public const string StorageUnitSize = "StorageUnit_size";

        public const string StorageUnitAnomaly = "StorageUnit_anomaly";

        public class Services
        {
            public const string AIBackupAnomalyTraining = "AIBackupAnomalyTraining";
            public const string AIBackupAnomalyPrediction = "AIBackupAnomalyPrediction";
            public const string AIMissedBackupsTraining = "AIMissedBackupsTraining";
            public const string AIMissedBackupsPrediction = "AIMissedBackupsPrediction";
            public const string AIStorageForecastTraining = "AIStorageForecastTraining";
            public const string AIStorageForecastPrediction = "AIStorageForecastPrediction";
            public const string AIStorageAnomalyTraining = "AIStorageAnomalyTraining";
            public const string AIStorageAnomalyPrediction = "AIStorageAnomalyPrediction";
        }

        public class Settings
        {
            /// <summary>
            /// The member name and its value differ, so callers receive the string
            /// OmitInactiveItemAge, not InactiveDaysBackup.
            /// </summary>
            public const string InactiveDaysBackup = "OmitInactiveItemAge";
            public const string AIUserFeedbackWeight = "AIUserFeedbackWeight";
            public const string AISuccessJobsWeight = "AISuccessJobsWeight";
            public const string AIPartialJobsWeight = "AIPartialJobsWeight";
        }

        public const int OnlySuccessJobs = 1;

        public class ModelStatus
        {
            public const string Active = "active";
            public const string Deleted = "deleted";
            public const string NewTrainingRequested = "new_training_requested";
        }

        /// <summary>
        /// Each member carries a GUID string in a DescriptionAttribute, which can only be read
        /// through reflection; the numeric values 1 and 2 are separate from those strings.
        /// </summary>
        public enum MachineLearningReports
        {
            [Description("00C2D381-D061-4CB9-AC85-37B04582DAA6")]
            BackupAnomalyTabular = 1,
            [Description("96281148-1096-471A-8049-69175A04D829")]
            BackupAnomalyChart = 2
        }
    }
}
