/*
 * Holds seven float calendar features shared by the backup anomaly and missed backup prediction
 * inputs, which add their own fields on top.
 */
using System;
using Microsoft.ML.Data;

namespace Selrifen.MachineLearning.DTO
{
    public class PredictionInput
    {
        // Data about the day
        public float HourOfDay { get; set; }
        public float DayOfWeek { get; set; }
        public float DayOfMonth { get; set; }
        public float WeekOfYear { get; set; }
        public float MonthOfYear { get; set; }
        public float IsWeekend { get; set; }
        public float DayOfYear { get; set; }
    }
}
