/*
 * Holds arrays of forecasted sizes together with their lower and upper bound sizes.
 */
using Microsoft.ML.Data;

namespace Selrifen.MachineLearning.DTO
{
    public class SizeForecastPredictionOutput
    {
        public float[] ForecastedSizes { get; set; }

        public float[] LowerBoundSizes { get; set; }

        public float[] UpperBoundSizes { get; set; }
    }
}
