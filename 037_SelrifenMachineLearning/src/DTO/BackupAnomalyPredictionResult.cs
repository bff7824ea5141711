/*
 * Extends a backup anomaly row with a fixed seven-element prediction vector.
 */
using Microsoft.ML.Data;

namespace Selrifen.MachineLearning.DTO
{
    public class BackupAnomalyPredictionResult : BackupAnomaly
    {
        [VectorType(7)]
        public double[] Prediction { get; set; }
    }
}
