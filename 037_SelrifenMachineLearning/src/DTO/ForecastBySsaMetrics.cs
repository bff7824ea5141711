namespace Selrifen.MachineLearning.DTO
{
    /// <summary>
    /// Regression quality of a size forecast, kept so a model's fit can be compared between
    /// training runs.
    /// </summary>
    public class ForecastBySsaMetrics
    {
        // MAE: lower value is better
        public float MeanAbsoluteError { get; set; }

        // RMSE: lower value is better
        public double RootMeanSquaredError { get; set; }

        // R-squared value: higher value is better
        public double RSquared { get; set; }
    }
}
