/*
 * Holds the size-forecast settings. The constructor passes fixed identifiers and config parameter
 * names to the base settings class, then reads horizon, rank, stabilize flag, discount factor,
 * series length and SQL timeout from config parameters. Two methods judge ForecastBySsaMetrics:
 * one applies a minimum on mean absolute error, and the other compares a new model metric by
 * metric with a stored StorageUnitModelEntity.
 */
using Selrifen.MachineLearning.DTO;
using Common;
using DAL;
using Entities.MachineLearning;
using System.Linq;

namespace Selrifen.MachineLearning.Settings
{
    public class SizeForecastSettings : AIStorageSettings
    {
        public SizeForecastSettings() : base(
          3,
          "AISizeForecast",
          "StorageUnit_size",
          "SizeForecastMinimumStorageUnitSizesToGenerateModel",
          "SizeForecastDaysToTryABetterActiveModel",
          "SizeForecastDaysToRetryTraining",
          "SizeForecastActiveStorageUnitDaysBackup")
        {
            Horizon = ConfigParamDAL.GetConfigParam("SizeForecastHorizon").ToInt(7, 0);
            ShouldStabilize = ConfigParamDAL.GetConfigParam("SizeForecastShouldStabilize").ToBool(true);
            Rank = ConfigParamDAL.GetConfigParam("SizeForecastRank").ToInt(1, 0);
            // A missing parameter is parsed as 0, and a parsed value is clamped to 0..1, so 1.5
            // becomes 1 and -0.2 becomes 0. If parsing fails, the field keeps its initializer
            // value of 0, because field initializers run before this body.
            if (float.TryParse(ConfigParamDAL.GetConfigParam("SizeForecastDiscountFactor") ?? "0", out float discountFactor))
                DiscountFactor = System.Math.Max(0, System.Math.Min(discountFactor, 1));
            MaxSeriesLength = ConfigParamDAL.GetConfigParam("SizeForecastMaxSeriesLength").ToInt(60, 3);
            SqlTimeOut = ConfigParamDAL.GetConfigParam("SqlTimeout").ToInt(600);
        }

        public readonly int Horizon;
        public readonly bool ShouldStabilize;
        public readonly int Rank;
        public readonly int MaxSeriesLength;
        public readonly int SqlTimeOut;
        public readonly int ServiceId = 3;
        public readonly string ServiceName = "AISizeForecast";
        public readonly string ModelName = "StorageUnit_size";
        public readonly double MeanAbsoluteErrorWeight = 0.3;
        public readonly double RootMeanSquaredErrorWeight = 0.1;
        public readonly double RSquaredWeight = 0.06;
        public readonly double MinMeanAbsoluteError = 0.6;

        public readonly bool IsAdaptive = false;
        public readonly float DiscountFactor = 0;
        public readonly float ConfidenceLevel = 0.95f;
        public readonly float SizeForecastDefaultTrainingFactor = 0.0f;

        /// <summary>
        /// Returns false for null metrics. Otherwise a mean absolute error of 0.6 passes and 0.59
        /// does not.
        /// </summary>
        public bool MeetsMinimumRequirements(ForecastBySsaMetrics metrics)
        {
            if (metrics == null)
                return false;
            return metrics.MeanAbsoluteError >= MinMeanAbsoluteError;
        }

        public bool IsNewModelBetterThanOld(ForecastBySsaMetrics newMetrics, StorageUnitModelEntity oldStorageUnitModel)
        {

            bool betterMAE = newMetrics.MeanAbsoluteError < oldStorageUnitModel.MeanAbsoluteError;
            bool betterRMSE = newMetrics.RootMeanSquaredError < oldStorageUnitModel.RootMeanSquaredError;
            bool betterRSq = newMetrics.RSquared > oldStorageUnitModel.RSquared;

            // One strictly better metric is enough to make the score positive, so the weights
            // never change the result. For example, a better RSquared alone gives 0.06 > 0 and
            // returns true, while ties on all three give 0 and return false.
            double score = 0.0;

            if (betterMAE)
                score += MeanAbsoluteErrorWeight;
            if (betterRMSE)
                score += RootMeanSquaredErrorWeight;
            if (betterRSq)
                score += RSquaredWeight;

            return score > 0;

        }
    }
}
