/*
 * Adds the missed date to the shared calendar prediction features.
 */
using System;
using Common;
using Microsoft.ML.Data;

namespace Selrifen.MachineLearning.DTO
{
    public class MissedBackupPredictionInput : PredictionInput
    {
        public DateTime MissedDate { get; set; }
    }
}
