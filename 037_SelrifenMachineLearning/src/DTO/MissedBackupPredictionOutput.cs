/*
 * Adds the missed date to the shared label, probability and score.
 */
using System;
using Microsoft.ML.Data;

namespace Selrifen.MachineLearning.DTO
{
    public class MissedBackupPredictionOutput : PredictionOutput
    {
        public DateTime MissedDate { get; set; }
    }
}
