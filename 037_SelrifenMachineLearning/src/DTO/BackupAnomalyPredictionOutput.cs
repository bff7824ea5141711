/*
 * Adds the backup id to the shared label, probability and score.
 */
using Microsoft.ML.Data;

namespace Selrifen.MachineLearning.DTO
{
    public class BackupAnomalyPredictionOutput : PredictionOutput
    {
        public long BackupId { get; set; }
    }
}
