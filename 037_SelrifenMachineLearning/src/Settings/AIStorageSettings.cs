/*
 * Extends the shared AI settings with the values a storage-unit model needs and regularizes
 * storage size series. For four settings the constructor takes config key names, not values, and
 * reads each through ConfigParamDAL. GetModels and GetActiveModels load stored models through
 * StorageUnitModelDAL. TryGetMostCommonInterval finds the usual spacing between size readings.
 * FillMissingStorageUnitSizes then uses that spacing, through LinearInterpolation, to add
 * estimated points in the gaps.
 */
using Selrifen.MachineLearning.DTO;
using DAL;
using DAL.MachineLearning;
using Entities.MachineLearning;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utils = Common.Utils;

#nullable disable
namespace Selrifen.MachineLearning.Settings
{
    public class AIStorageSettings: AISettings
    {
        public readonly int ServiceId;
        public readonly string ServiceName;
        public readonly string ModelName;
        public readonly int MinimumStorageUnitSizesToGenerateModel;
        public readonly int IntervalDaysToRetryTraining;
        public readonly int IntervalDaysToTryABetterActiveModel;
        public readonly int ActiveStorageUnitDaysBackup;
        public AIStorageSettings(int ServiceId, string ServiceName, string ModelName, string MinimumStorageUnitSizesToGenerateModel, string IntervalDaysToTryABetterActiveModel, string StorageAnomalyDaysToRetryTraining, string ActiveStorageUnitDaysBackup)
            : base()
        {
            this.ServiceId = ServiceId;
            this.ServiceName = ServiceName;
            this.ModelName = ModelName;
            this.MinimumStorageUnitSizesToGenerateModel = Utils.ToInt(ConfigParamDAL.GetConfigParam(MinimumStorageUnitSizesToGenerateModel), 6, 6);
            this.IntervalDaysToTryABetterActiveModel = Utils.ToInt(ConfigParamDAL.GetConfigParam(IntervalDaysToTryABetterActiveModel), 0, 0);
            this.IntervalDaysToRetryTraining = Utils.ToInt(ConfigParamDAL.GetConfigParam(StorageAnomalyDaysToRetryTraining), 13, 1);
            this.ActiveStorageUnitDaysBackup = Utils.ToInt(ConfigParamDAL.GetConfigParam(ActiveStorageUnitDaysBackup), 90);
        }

        public List<AIStorageUnitModel> GetModels(int serviceId)
        {
            var allModels = GetStorageModels(serviceId);
            if (allModels != null ? !allModels.Any() : false)
                return new List<AIStorageUnitModel>();
            return allModels;
        }

        /// <summary>
        /// Unlike GetModels, this asks StorageUnitModelDAL only for active models.
        /// </summary>
        public IEnumerable<AIStorageUnitModel> GetActiveModels(int serviceId)
        {
            var allModels = GetStorageActiveModels(serviceId);
            if (allModels != null ? !allModels.Any() : false)
                return new List<AIStorageUnitModel>();
            return allModels;
        }

        /// <summary>
        /// Needs at least three readings, so at least two gaps. Dates are sorted, consecutive
        /// differences grouped, and the most frequent one taken: readings on days 1, 2, 3 and 5
        /// give gaps of 1, 1 and 2, so mode is one day. On a tie the gap seen first in date order
        /// wins, because GroupBy keeps first-appearance order and OrderByDescending is stable.
        /// </summary>
        public bool TryGetMostCommonInterval(List<AIStorageUnitSizeDto> storageUnitSizes, out TimeSpan mode)
        {
            mode = TimeSpan.Zero;

            if (storageUnitSizes == null || storageUnitSizes.Count < 3)
                return false;

            // Extract and sort the dates
            var dates = storageUnitSizes.Select(x => x.SizeDate).OrderBy(d => d).ToList();

            // Calculate time differences between consecutive records
            var intervals = dates.Zip(dates.Skip(1), (a, b) => b - a);

            // Find the most common time difference
            mode = intervals.GroupBy(i => i)
                          .OrderByDescending(g => g.Count())
                          .Select(g => g.Key)
                          .FirstOrDefault();

            // A zero mode, which arises when repeated timestamps are the most common gap, counts
            // as failure, since FillMissingStorageUnitSizes could not advance by a zero interval.
            return mode != TimeSpan.Zero;
        }

        /// <summary>
        /// Expects the list sorted by SizeDate and an interval above zero. For each pair of
        /// neighbours it keeps the earlier reading and adds one point per interval while still
        /// before the later one. Readings of 10 at day 0 and 40 at day 3, with a one-day interval,
        /// add 20 at day 1 and 30 at day 2. Added points take the earlier reading's Path, and the
        /// caller's variable is replaced by the new sorted list.
        /// </summary>
        public void FillMissingStorageUnitSizes(ref List<AIStorageUnitSizeDto> storageUnitSizes, TimeSpan interval)
        {
            // An empty list is left as it is; a single reading skips the loop and is copied
            // unchanged.
            if (!storageUnitSizes.Any()) return;
            var filledStorageUnitSizes = new List<AIStorageUnitSizeDto>();

            for (int i = 0; i < storageUnitSizes.Count - 1; i++)
            {
                var current = storageUnitSizes[i];
                var next = storageUnitSizes[i + 1];

                // Add current data point
                filledStorageUnitSizes.Add(current);

                // Generate interpolated data points for the missing interval
                var missingTime = current.SizeDate + interval;
                // The comparison is strict, so no point is added on the later reading's own date.
                while (missingTime < next.SizeDate)
                {
                    // Linear interpolation for the Size
                    var size = LinearInterpolation(current.SizeDate, current.Size, next.SizeDate, next.Size, missingTime);

                    // Add interpolated data point
                    filledStorageUnitSizes.Add(new AIStorageUnitSizeDto
                    {
                        Path = current.Path,
                        SizeDate = missingTime,
                        Size = size
                    });

                    // Move to the next expected date
                    missingTime = missingTime + interval;
                }
            }

            // Add the last original data point
            filledStorageUnitSizes.Add(storageUnitSizes.Last());

            // Replace the original list with the filled one
            storageUnitSizes = filledStorageUnitSizes.OrderBy(x => x.SizeDate).ToList();
        }

        private static List<AIStorageUnitModel> GetStorageModels(int serviceId)
        {
            var ds = StorageUnitModelDAL.Instance.GetAllModels(serviceId);
            if (ds == null || ds?.Tables[0] == null)
                return new List<AIStorageUnitModel>();

            // The table goes through JSON so that its columns fill AIStorageUnitModel properties
            // by name.
            var json = JsonConvert.SerializeObject(ds.Tables[0]);
            var serializedData = JsonConvert.DeserializeObject<List<AIStorageUnitModel>>(json);
            return serializedData;
        }

        private static List<AIStorageUnitModel> GetStorageActiveModels(int serviceId)
        {
            var ds = StorageUnitModelDAL.Instance.GetAllActiveModels(serviceId);
            if (ds == null || ds?.Tables[0] == null)
                return new List<AIStorageUnitModel>();

            var json = JsonConvert.SerializeObject(ds.Tables[0]);
            var serializedData = JsonConvert.DeserializeObject<List<AIStorageUnitModel>>(json);
            return serializedData;
        }

        /// <summary>
        /// Scales the change in value by the fraction of elapsed seconds. Going from 10 at 0 s to
        /// 30 at 100 s, a target at 25 s gives 10 + 0.25 * 20 = 15. A target outside t1 to t2
        /// extrapolates.
        /// </summary>
        public  float LinearInterpolation(DateTime t1, float v1, DateTime t2, float v2, DateTime targetTime)
        {
            // Convert the time differences to seconds for easier mathematical operations
            var timeDiff = (t2 - t1).TotalSeconds;
            var targetDiff = (targetTime - t1).TotalSeconds;

            // Perform linear interpolation
            return v1 + (float)(targetDiff / timeDiff * (v2 - v1));
        }
    }
}
