using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Selrifen.MachineLearning.DTO;
using Selrifen.MachineLearning.Models;
using Selrifen.MachineLearning.Services;
using Selrifen.MachineLearning.Settings;
using Xunit;

namespace Selrifen.MachineLearning.Tests
{
    public class BackupAnomalyTests
    {
        private const int Client = 3701;
        private const int AnomalySeconds = 36000;

        /// <summary>
        /// 80 daily jobs of one target, the last one now: an hour and 10 GB give or take 5%, but every
        /// tenth one (yesterday's among them) ten hours and 100 GB.
        /// </summary>
        private static void AddJobHistory()
        {
            var random = new Random(37);
            DateTime now = MlDatabase.UtcNowToTheSecond();
            MlDatabase.AddJobs(Enumerable.Range(0, 80).Select(day =>
            {
                bool anomaly = day % 10 == 1;
                double noise = 1 + (random.NextDouble() - 0.5) / 10;
                return new Job
                {
                    ClientId = Client,
                    Time = now.AddDays(-day),
                    Bytes = anomaly ? 100e9 : 10e9 * noise,
                    Seconds = anomaly ? AnomalySeconds : (int)(3600 * noise),
                };
            }));
        }

        private static void Train()
        {
            AIService.Create(1, "AIBackupAnomalyTraining").RunTrainingModelsAsync().GetAwaiter().GetResult();
        }

        [Fact]
        public void TrainingKeepsAModelPerTargetAndTypeAndPredictionScoresTheLastDaysJobs()
        {
            MlDatabase.Reset();
            AddJobHistory();

            Train();

            Assert.Equal(new[] { "1|1|0|Anomaly_bytecount|active", "1|1|0|Anomaly_jobduration|active" },
                MlDatabase.Rows("SELECT target_id, level_id, backuppolicy_id, model_type, model_status FROM mlmodels WHERE client_id = 3701 ORDER BY model_type"));
            Assert.True(File.Exists(Path.Combine(Utilities.GetModelFolderPath(), "Anomalies", "1-1-0-Anomaly_jobduration.zip")));
            Assert.True(File.Exists(Path.Combine(Utilities.GetModelFolderPath(), "Anomalies", "1-1-0-Anomaly_bytecount.zip")));

            AIService.Create(2, "AIBackupAnomalyPrediction").RunPredictionsAsync().GetAwaiter().GetResult();

            // The jobs of the last three days (now, a day and two days ago), each scored by both models:
            // yesterday's ten-hour, 100 GB job is the anomaly.
            List<string> results = MlDatabase.Rows(
                "SELECT r.anomaly_type, j.jobdurationseconds, r.confidence FROM mlresults_backupjob r JOIN backupjobs j ON j.backup_id = r.backup_id " +
                "ORDER BY r.anomaly_type, j.joblocaldatetime");
            Assert.Equal(6, results.Count);
            foreach (string[] result in results.Select(r => r.Split('|')))
            {
                double confidence = double.Parse(result[2], System.Globalization.CultureInfo.InvariantCulture);
                if (result[1] == AnomalySeconds.ToString())
                    Assert.True(confidence > 50, string.Join("|", result));
                else
                    Assert.True(confidence < 50, string.Join("|", result));
            }
        }

        [Fact]
        public void ATrainedClientIsLeftOutOfTrainingUntilItsRetryTimeIsUp()
        {
            MlDatabase.Reset();
            AddJobHistory();
            Train();
            List<string> checkedAt = MlDatabase.Rows("SELECT model_type, last_training_check_at FROM mlmodels ORDER BY model_type");
            // The service keeps the client out of its training for BackupAnomalyDaysToRetryTraining (13) days.
            Assert.Single(MlDatabase.Rows("SELECT 1 FROM mltmpclients WHERE service_id = 1 AND client_id = 3701 " +
                "AND expiration_time > UTC_TIMESTAMP() + INTERVAL 12 DAY AND expiration_time <= UTC_TIMESTAMP() + INTERVAL 13 DAY"));

            Train();
            Assert.Equal(checkedAt, MlDatabase.Rows("SELECT model_type, last_training_check_at FROM mlmodels ORDER BY model_type"));

            MlDatabase.Execute("UPDATE mltmpclients SET expiration_time = UTC_TIMESTAMP() - INTERVAL 1 MINUTE");
            System.Threading.Thread.Sleep(1000);
            Train();
            List<string> checkedAgain = MlDatabase.Rows("SELECT model_type, last_training_check_at FROM mlmodels ORDER BY model_type");
            Assert.Equal(2, checkedAgain.Count);
            Assert.All(checkedAgain.Zip(checkedAt, (again, before) => string.CompareOrdinal(again, before)), c => Assert.True(c > 0));
        }

        [Fact]
        public void AModelWhoseFileWasDeletedGetsItBackFromItsNextTraining()
        {
            MlDatabase.Reset();
            AddJobHistory();
            Train();
            string file = Path.Combine(Utilities.GetModelFolderPath(), "Anomalies", "1-1-0-Anomaly_jobduration.zip");
            File.Delete(file);

            // Prediction finds the file gone and marks the model deleted.
            AIService.Create(2, "AIBackupAnomalyPrediction").RunPredictionsAsync().GetAwaiter().GetResult();
            Assert.Equal(new[] { "deleted" }, MlDatabase.Rows("SELECT model_status FROM mlmodels WHERE model_type = 'Anomaly_jobduration'"));

            // The same history trains a model no better than the stored one: its file is written all the same.
            MlDatabase.Execute("UPDATE mltmpclients SET expiration_time = UTC_TIMESTAMP() - INTERVAL 1 MINUTE");
            Train();

            Assert.Equal(new[] { "active" }, MlDatabase.Rows("SELECT model_status FROM mlmodels WHERE model_type = 'Anomaly_jobduration'"));
            Assert.True(File.Exists(file));
        }

        [Fact]
        public void AValueIsAnAnomalyFromThresholdDeviationsOffTheMeanOfTheValuesWithinIt()
        {
            // BackupAnomalyDetectionThreshold: 2.5 (Database/070_machine_learning.sql).
            var settings = new BackupAnomalySettings();
            var model = new BackupAnomalyModel(new MachineLearningModel(settings.ModelName, new AIModel { ModelType = "Anomaly_jobduration", ModelFile = "x" }, 0, 20), settings);

            // Mean 100 and deviation 2 once 1000 (an outlier of the first pass) is left out.
            model.RefineValues(new double[] { 98, 102, 98, 102, 98, 102, 98, 102, 1000 });

            Assert.True(model.GetIsAnomalyBasedOnStandardDeviation(1000));
            Assert.True(model.GetIsAnomalyBasedOnStandardDeviation(105));
            Assert.True(model.GetIsAnomalyBasedOnStandardDeviation(95));
            Assert.False(model.GetIsAnomalyBasedOnStandardDeviation(104.9));
            Assert.False(model.GetIsAnomalyBasedOnStandardDeviation(95.1));
        }
    }
}
