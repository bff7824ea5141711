/*
 * Defines one row for ML.NET anomaly training: a date, a confidence level, seven calendar
 * features, a weight, a value and the isAnomaly label. Each is bound to a fixed column position
 * from 0 to 11.
 */
using System;
using Microsoft.ML.Data;

namespace Selrifen.MachineLearning.DTO
{
    public class AnomalyDataPoint
    {
        [LoadColumn(0)]
        public DateTime Date { get; set; }

        [LoadColumn(1)]
        public float ConfidenceLevel { get; set; }

        [LoadColumn(2)]
        public float HourOfDay { get; set; }

        [LoadColumn(3)]
        public float DayOfWeek { get; set; }
        [LoadColumn(4)]
        public float DayOfMonth { get; set; }

        [LoadColumn(5)]
        public float WeekOfYear { get; set; }

        [LoadColumn(6)]
        public float MonthOfYear { get; set; }

        [LoadColumn(7)]
        public float IsWeekend { get; set; }

        [LoadColumn(8)]
        public float DayOfYear { get; set; }

        /// <summary>
        /// Defaults to 1.0, so rows built in code count equally unless a weight is set.
        /// </summary>
        [LoadColumn(9)]
        public float Weight { get; set; } = 1.0f;

        [LoadColumn(10)]
        public float Value { get; set; }

        [LoadColumn(11)]
        public bool isAnomaly { get; set; }
    }

}
