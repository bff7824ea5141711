/*
 * Adds a backup id and value to the shared calendar features.
 */
namespace Selrifen.MachineLearning.DTO
{
    public class BackupAnomalyPredictionInput : PredictionInput
    {
        public long BackupId { get; set; }
        public float Value { get; set; }
    }
}
