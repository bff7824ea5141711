using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Selrifen.MachineLearning.Services;
using Xunit;

namespace Selrifen.MachineLearning.Tests
{
    public class MissedBackupTests
    {
        /// <summary>
        /// The SDCA model of twelve weeks of a weekday schedule gives a weekday a backup with about 85%
        /// probability (MissedBackupMinConficenceLevel's default): the level is set to 75 here.
        /// </summary>
        public MissedBackupTests()
        {
            DAL.ConfigParamDAL.UpdateConfigParam("MissedBackupMinConficenceLevel", "75", null);
        }

        private static string Day(DateTime day) => day.ToString("yyyy-MM-dd HH:mm:ss");

        private static void Predict()
        {
            AIService.Create(4, "AIMissedBackupsPrediction").RunPredictionsAsync().GetAwaiter().GetResult();
        }

        [Fact]
        public void TrainingLearnsTheWeekdayScheduleAndPredictionFlagsTheMissedWeekday()
        {
            MlDatabase.Reset();
            DateTime today = DateTime.UtcNow.Date;
            // A target backed up at 21:00 on every weekday of the last twelve weeks.
            MlDatabase.AddJobs(Enumerable.Range(1, 84).Select(d => today.AddDays(-d))
                .Where(d => d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday)
                .Select(d => new Job { ClientId = 3702, Time = d.AddHours(21), Bytes = 1e9, Seconds = 600 }));

            AIService.Create(3, "AIMissedBackupsTraining").RunTrainingModelsAsync().GetAwaiter().GetResult();

            Assert.Equal(new[] { "3702|1|1|0|active" },
                MlDatabase.Rows("SELECT client_id, target_id, level_id, backuppolicy_id, model_status FROM mlmodels WHERE model_type = 'MissedBackups'"));
            Assert.True(File.Exists(Path.Combine(Utilities.GetModelFolderPath(), "MissedBackups", "1-1-0-MissedBackups.zip")));

            // Since training, the last weekday of the three days the prediction looks at went without a
            // backup: its job is taken out of the history.
            DateTime missed = Enumerable.Range(1, 3).Select(d => today.AddDays(-d))
                .First(d => d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday);
            MlDatabase.Execute("DELETE FROM backupjobs WHERE joblocaldatetime = @d", new System.Data.SqlClient.SqlParameter("@d", missed.AddHours(21)));

            Predict();

            // The model expects a backup on the weekday (beyond MissedBackupMinConficenceLevel), none on a
            // weekend day; the statistics pass leaves out the day the model claimed.
            List<string> predicted = MlDatabase.Rows("SELECT model_type, missed_date, client_id, target_id, level_id, predicted_label, confidence > 75 FROM mlresults_missedbackupjob");
            Assert.Equal(new[] { $"MissedBackups|{Day(missed)}|3702|1|1|True|1" }, predicted.Where(p => p.StartsWith("MissedBackups|")));
            Assert.DoesNotContain(predicted, p => p.StartsWith("MissedBackups_Statistics|" + Day(missed)));
        }

        [Fact]
        public void StatisticsFlagTheMissedDayOfATargetBackedUpOnEachOfTheDaysBefore()
        {
            MlDatabase.Reset();
            DateTime today = DateTime.UtcNow.Date;
            // Nine days in a row backed up (too short a history for the weekly rule), then none yesterday.
            MlDatabase.AddJobs(Enumerable.Range(2, 9).Select(d => new Job { ClientId = 3703, Time = today.AddDays(-d).AddHours(21), Bytes = 1e9, Seconds = 600 }));

            // No model: the statistics pass alone predicts, with MissedBackupMinConficenceLevel as confidence.
            Predict();

            Assert.Equal(new[] { $"MissedBackups_Statistics|{Day(today.AddDays(-1))}|3703|1|1|True|75" },
                MlDatabase.Rows("SELECT model_type, missed_date, client_id, target_id, level_id, predicted_label, confidence FROM mlresults_missedbackupjob"));
        }
    }
}
