/*
 * Holds a predicted label, probability and score. It is the base of both prediction outputs and
 * serializes with snake_case keys.
 */
using Microsoft.ML.Data;
using Newtonsoft.Json;

namespace Selrifen.MachineLearning.DTO
{
    public class PredictionOutput
    {
        [JsonProperty("predicted_label")]
        public bool PredictedLabel { get; set; }

        [JsonProperty("probability")]
        public float Probability { get; set; }

        [JsonProperty("score")]
        public float Score { get; set; }
    }
}
