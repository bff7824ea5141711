/*
 * Holds a date and a double value read from columns 0 and 1.
 */
using System;
using Microsoft.ML.Data;

namespace Selrifen.MachineLearning.DTO
{
    public class BackupAnomalyForSeasonality
    {
        [LoadColumn(0)]
        public DateTime Date { get; set; }

        [LoadColumn(1)]
        public double value { get; set; }
    }
}
