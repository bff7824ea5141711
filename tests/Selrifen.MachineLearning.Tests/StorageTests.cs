using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Selrifen.MachineLearning.Services;
using Xunit;

namespace Selrifen.MachineLearning.Tests
{
    public class SizeForecastTests
    {
        private const double GiB = 1024d * 1024 * 1024;

        /// <summary>
        /// 40 daily sizes of a storage unit, the last one lastDaysAgo days before now: 1 TiB growing by
        /// 10 GiB a day, give or take 0.2 GiB. Its capacity is 2 TiB.
        /// </summary>
        private static void AddGrowingUnit(string path, int lastDaysAgo, int seed)
        {
            var random = new Random(seed);
            DateTime now = MlDatabase.UtcNowToTheSecond();
            MlDatabase.AddStorageUnit(3705, path, (long)(2048 * GiB), Enumerable.Range(0, 40).Select(i =>
                new KeyValuePair<DateTime, double>(now.AddDays(i - 39 - lastDaysAgo), (1024 + 10 * i + (random.NextDouble() - 0.5) * 0.4) * GiB)));
        }

        private static void TrainAndPredict()
        {
            AIService.Create(5, "AIStorageForecastTraining").RunTrainingModelsAsync().GetAwaiter().GetResult();
            AIService.Create(6, "AIStorageForecastPrediction").RunPredictionsAsync().GetAwaiter().GetResult();
        }

        [Fact]
        public void TrainingFitsTheGrowthAndPredictionForecastsTheNextWeekAndTheDaysToCapacity()
        {
            MlDatabase.Reset();
            AddGrowingUnit("/vol/forecast", 0, 1);

            TrainAndPredict();

            Assert.Equal(new[] { "3705|/vol/forecast|24|active|3705_-vol-forecast" },
                MlDatabase.Rows("SELECT server_id, storageunit_path, interval_in_hours, model_status, model_file FROM mlstorageunitmodels WHERE model_type = 'StorageUnit_size'"));
            Assert.True(File.Exists(Path.Combine(Utilities.GetModelFolderPath(), "StorageUnit_size", "3705_-vol-forecast.zip")));

            // SizeForecastHorizon (7) daily sizes after the last one, growing by 10 GiB a day or so (the rank 1
            // recurrence (SizeForecastRank) follows a straight line only roughly).
            DateTime last = DateTime.Parse(MlDatabase.Rows("SELECT MAX(lastpulleddate) FROM storageunitsizes")[0], CultureInfo.InvariantCulture);
            List<string[]> forecast = MlDatabase.Rows("SELECT size_date, size FROM mlresults_sizeforecast WHERE path = '/vol/forecast' ORDER BY size_date")
                .Select(r => r.Split('|')).ToList();
            Assert.Equal(Enumerable.Range(1, 7).Select(d => last.AddDays(d).ToString("yyyy-MM-dd HH:mm:ss")), forecast.Select(f => f[0]));
            double[] sizes = forecast.Select(f => double.Parse(f[1], CultureInfo.InvariantCulture) / GiB).ToArray();
            Assert.InRange(sizes[0], 1024 + 390 + 5, 1024 + 390 + 25);
            for (int i = 1; i < sizes.Length; i++)
                Assert.InRange(sizes[i] - sizes[i - 1], 5, 20);

            // (2048 - 1414) GiB at the forecast's growth: its spread over its seven sizes, a day each.
            int days = int.Parse(MlDatabase.Rows("SELECT days_to_exceed_capacity FROM mlstorageunitmodels")[0]);
            Assert.InRange(days, 40, 90);
        }

        [Fact]
        public void PredictionLeavesOutUnitsWhoseLastSizeIsOlderThanOneInterval()
        {
            MlDatabase.Reset();
            AddGrowingUnit("/vol/current", 0, 2);
            AddGrowingUnit("/vol/stale", 2, 3);

            TrainAndPredict();

            Assert.Equal(2, MlDatabase.Rows("SELECT 1 FROM mlstorageunitmodels WHERE model_status = 'active'").Count);
            Assert.Equal(new[] { "/vol/current|7" }, MlDatabase.Rows("SELECT path, COUNT(*) FROM mlresults_sizeforecast GROUP BY path"));
        }

        /// <summary>
        /// A newest size under 30% of the one before it is dropped as noise, with every size before it: the model is
        /// left no size to update it with and forecasts from what it learnt, from the newest size's date on.
        /// </summary>
        [Fact]
        public void PredictionForecastsFromTheModelWhenNoSizeIsLeftToUpdateIt()
        {
            MlDatabase.Reset();
            AddGrowingUnit("/vol/fall", 1, 4);
            AIService.Create(5, "AIStorageForecastTraining").RunTrainingModelsAsync().GetAwaiter().GetResult();
            MlDatabase.AddSizes(3705, "/vol/fall", new[] { new KeyValuePair<DateTime, double>(MlDatabase.UtcNowToTheSecond(), 100 * GiB) });

            AIService.Create(6, "AIStorageForecastPrediction").RunPredictionsAsync().GetAwaiter().GetResult();

            Assert.Equal(new[] { "/vol/fall|7" }, MlDatabase.Rows("SELECT path, COUNT(*) FROM mlresults_sizeforecast GROUP BY path"));
        }

        [Fact]
        public void TheDiscountFactorComesFromItsOwnParameter()
        {
            DAL.ConfigParamDAL.UpdateConfigParam("SizeForecastDiscountFactor", "0.5", null);

            Assert.Equal(0.5f, new Settings.SizeForecastSettings().DiscountFactor);
        }
    }

    public class StorageAnomalyTests
    {
        private const double GiB = 1024d * 1024 * 1024;

        /// <summary>
        /// 60 daily sizes of a storage unit, the last one lastDaysAgo days before now: growing by 1 GiB
        /// a day, give or take 0.1 GiB, but by 50 GiB every tenth day (the last of them three days
        /// before the last size).
        /// </summary>
        private static List<KeyValuePair<DateTime, double>> Sizes(int lastDaysAgo)
        {
            var random = new Random(4);
            DateTime now = MlDatabase.UtcNowToTheSecond();
            var sizes = new List<KeyValuePair<DateTime, double>>();
            double size = 500 * GiB;
            for (int i = 0; i < 60; i++)
            {
                int daysAgo = lastDaysAgo + 59 - i;
                size += (daysAgo - lastDaysAgo) % 10 == 3 ? 50 * GiB : (1 + (random.NextDouble() - 0.5) / 5) * GiB;
                sizes.Add(new KeyValuePair<DateTime, double>(now.AddDays(-daysAgo), size));
            }
            return sizes;
        }

        private static void Train()
        {
            AIService.Create(7, "AIStorageAnomalyTraining").RunTrainingModelsAsync().GetAwaiter().GetResult();
        }

        private static void Predict()
        {
            AIService.Create(8, "AIStorageAnomalyPrediction").RunPredictionsAsync().GetAwaiter().GetResult();
        }

        [Fact]
        public void TrainingLearnsTheUsualGrowthAndPredictionFlagsTheJumps()
        {
            MlDatabase.Reset();
            MlDatabase.AddStorageUnit(3706, "/vol/anomaly", (long)(4096 * GiB), Sizes(0));

            Train();

            Assert.Equal(new[] { "3706|/vol/anomaly|24|active" },
                MlDatabase.Rows("SELECT server_id, storageunit_path, interval_in_hours, model_status FROM mlstorageunitmodels WHERE model_type = 'StorageUnit_anomaly'"));
            Assert.True(File.Exists(Path.Combine(Utilities.GetModelFolderPath(), "StorageUnit_anomaly", "3706_-vol-anomaly.zip")));

            Predict();

            // Every size but the first (which has no growth to judge): the 50 GiB jumps flagged.
            List<string[]> results = MlDatabase.Rows("SELECT size_in_mb, predicted_label, confidence FROM mlresults_storageanomaly WHERE path = '/vol/anomaly'")
                .Select(r => r.Split('|')).ToList();
            Assert.Equal(59, results.Count);
            Assert.Equal(6, results.Count(r => double.Parse(r[0], CultureInfo.InvariantCulture) > 40 * 1024));
            foreach (string[] result in results)
            {
                bool jump = double.Parse(result[0], CultureInfo.InvariantCulture) > 40 * 1024;
                Assert.True(jump == (result[1] == "True"), string.Join("|", result));
                Assert.True(jump == (double.Parse(result[2], CultureInfo.InvariantCulture) > 50), string.Join("|", result));
            }
        }

        [Fact]
        public void PredictionJudgesOnlyTheSizesNotJudgedBefore()
        {
            MlDatabase.Reset();
            List<KeyValuePair<DateTime, double>> sizes = Sizes(1);
            MlDatabase.AddStorageUnit(3706, "/vol/anomaly", (long)(4096 * GiB), sizes);
            Train();
            Predict();
            Assert.Equal(59, MlDatabase.Rows("SELECT 1 FROM mlresults_storageanomaly").Count);

            KeyValuePair<DateTime, double> last = sizes.Last();
            MlDatabase.AddSizes(3706, "/vol/anomaly", new[] { new KeyValuePair<DateTime, double>(last.Key.AddDays(1), last.Value + 50 * GiB) });
            Predict();

            Assert.Equal(60, MlDatabase.Rows("SELECT 1 FROM mlresults_storageanomaly").Count);
            Assert.Equal(new[] { "True" }, MlDatabase.Rows("SELECT predicted_label FROM mlresults_storageanomaly WHERE date = @d",
                new System.Data.SqlClient.SqlParameter("@d", last.Key.AddDays(1))));
        }
    }
}
