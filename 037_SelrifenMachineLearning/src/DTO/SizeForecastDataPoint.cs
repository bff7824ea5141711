/*
 * Holds one dated size value as input for size forecasting.
 */
using System;
using Microsoft.ML.Data;

namespace Selrifen.MachineLearning.DTO
{
    public class SizeForecastDataPoint
    {
        // Data point
        public DateTime SizeDate { get; set; }

        public float Size { get; set; }  // Value
    }
}
