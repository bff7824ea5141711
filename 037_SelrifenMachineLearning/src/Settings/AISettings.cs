/*
 * Holds the settings the AI services share and the tests that decide whether a trained model is
 * kept. The constructor reads tuning values from ConfigParamDAL into readonly fields, so an
 * instance keeps the configuration it saw when it was created. MeetsMinimumRequirements checks a
 * new model's metrics against fixed floors. IsNewModelBetterThanOld compares those metrics with
 * the ones stored for the current model: a weighted score for classification, R squared for
 * regression.
 */
using DAL;
using Entities.MachineLearning;
using System;
using Utils = Common.Utils;
using Microsoft.ML.Data;

namespace Selrifen.MachineLearning.Settings
{
    public class AISettings
    {
        public readonly bool SaveTrainingData;

        public readonly int ActiveClientsDaysBackup;

        /// <summary>
        /// The five weights add up to 1.0; IsNewModelBetterThanOld adds the weight of each metric
        /// the new model improves.
        /// </summary>
        public readonly double AccuracyWeight = 0.4;

        public readonly double AucRocWeight = 0.3;

        public readonly double F1ScoreWeight = 0.2;

        public readonly double PrecisionWeight = 0.05;

        public readonly double RecallWeight = 0.05;

        public readonly int UserFeedbackWeight;

        public readonly int SuccessJobsWeight;

        public readonly int PartialJobsWeight;

        public readonly int SfAlwaysGreenDefaultMask;

        public readonly int SfAlwaysRedDefaultMask;

        /// <summary>
        /// Floors used by MeetsMinimumRequirements: a classification model must meet all five,
        /// while regression uses only MinAccuracy.
        /// </summary>
        public readonly double MinF1Score = 0.05;
        public readonly double MinAccuracy = 0.05;
        public readonly double MinAucRoc = 0.60;
        public readonly double MinPrecision = 0.60;
        public readonly double MinRecall = 0.60;

        public readonly int SqlTimeOut;
        public readonly int TrainingChunkSize;
        public readonly int PredictionChunkSize;
        public readonly int MaxConcurrentTasks;

        public AISettings()
        {
            // setting from config file.
            ActiveClientsDaysBackup = Utils.ToInt(ConfigParamDAL.GetConfigParam("OmitInactiveItemAge"), 32);
            UserFeedbackWeight = Utils.ToInt(ConfigParamDAL.GetConfigParam("AIUserFeedbackWeight"), 10);
            SuccessJobsWeight = Utils.ToInt(ConfigParamDAL.GetConfigParam("AISuccessJobsWeight"), 5);
            PartialJobsWeight = Utils.ToInt(ConfigParamDAL.GetConfigParam("AIPartialJobsWeight"), 2);
            SfAlwaysGreenDefaultMask = Utils.ToInt(ConfigParamDAL.GetConfigParam("SfAlwaysGreenDefaultMask"), 0);
            SfAlwaysRedDefaultMask = Utils.ToInt(ConfigParamDAL.GetConfigParam("SfAlwaysRedDefaultMask"), 0);
            // Convert.ToBoolean accepts only true or false text, in any case. "false" is used when
            // the key returns null, and any other text throws FormatException.
            SaveTrainingData = System.Convert.ToBoolean(ConfigParamDAL.GetConfigParam("AISaveTrainingData") ?? "false");
            SqlTimeOut = Utils.ToInt(ConfigParamDAL.GetConfigParam("SqlTimeout"), 600);
            TrainingChunkSize = Utils.ToInt(ConfigParamDAL.GetConfigParam("AITrainingChunkSize"), 10);
            PredictionChunkSize = Utils.ToInt(ConfigParamDAL.GetConfigParam("AIPredictionChunkSize"), 100);
            MaxConcurrentTasks = Utils.ToInt(ConfigParamDAL.GetConfigParam("MaxConcurrentAITasks"), 1);
        }

        public bool MeetsMinimumRequirements(CalibratedBinaryClassificationMetrics metrics)
        {
            if (metrics == null)
                return false;
            // Each comparison is inclusive, so a metric exactly on its floor passes; AUC 0.60 with
            // every other value above its floor returns true.
            return metrics.Accuracy >= MinAccuracy && metrics.F1Score >= MinF1Score && metrics.AreaUnderRocCurve >= MinAucRoc && metrics.PositivePrecision >= MinPrecision && metrics.PositiveRecall >= MinRecall;
        }
        public bool MeetsMinimumRequirements(RegressionMetrics metrics)
        {
            if (metrics == null)
                return false;
            // R squared is held to the accuracy floor of 0.05, so a negative R squared fails.
            return metrics.RSquared >= MinAccuracy;
        }

        /// <summary>
        /// A single improvement is enough. With accuracy worse but recall up from 0.70 to 0.72, the
        /// score is 0.05 and the result is true. It is false only when no metric is strictly higher
        /// than the stored one.
        /// </summary>
        public bool IsNewModelBetterThanOld(CalibratedBinaryClassificationMetrics newMetrics, ModelEntity oldModel)
        {
            var accuracyScore = newMetrics.Accuracy > oldModel.Accuracy ? AccuracyWeight : 0;
            var aucRocScore = newMetrics.AreaUnderRocCurve > oldModel.AucRoc ? AucRocWeight : 0;
            // F1 counts only when positive, so a zero F1 never scores, whatever the stored value.
            var f1Score = newMetrics.F1Score > 0 && newMetrics.F1Score > oldModel.F1Score ? F1ScoreWeight : 0;
            var precisionScore = newMetrics.PositivePrecision > oldModel.Precision ? PrecisionWeight : 0;
            var recallScore = newMetrics.PositiveRecall > oldModel.Recall ? RecallWeight : 0;

            var overallScore = accuracyScore + aucRocScore + f1Score + precisionScore + recallScore;
            return overallScore > 0;
        }

        public bool IsNewModelBetterThanOld(CalibratedBinaryClassificationMetrics newMetrics, StorageUnitModelEntity oldModel)
        {
            var accuracyScore = newMetrics.Accuracy > oldModel.Accuracy ? AccuracyWeight : 0;
            var aucRocScore = newMetrics.AreaUnderRocCurve > oldModel.AucRoc ? AucRocWeight : 0;
            var f1Score = newMetrics.F1Score > 0 && newMetrics.F1Score > oldModel.F1Score ? F1ScoreWeight : 0;
            var precisionScore = newMetrics.PositivePrecision > oldModel.Precision ? PrecisionWeight : 0;
            var recallScore = newMetrics.PositiveRecall > oldModel.Recall ? RecallWeight : 0;

            var overallScore = accuracyScore + aucRocScore + f1Score + precisionScore + recallScore;
            return overallScore > 0;
        }

        public bool IsNewModelBetterThanOld(RegressionMetrics newMetrics, StorageUnitModelEntity oldModel)
        {
            var accuracyScore = newMetrics.RSquared > oldModel.RSquared ? AccuracyWeight : 0;
            return accuracyScore > 0;
        }

        public bool IsNewModelBetterThanOld(RegressionMetrics newMetrics, ModelEntity oldModel)
        {
            // Here R squared is compared with the stored Accuracy of ModelEntity, while the
            // StorageUnitModelEntity overload compares it with RSquared.
            var accuracyScore = newMetrics.RSquared > oldModel.Accuracy ? AccuracyWeight : 0;
            return accuracyScore > 0;
        }
    }
}
