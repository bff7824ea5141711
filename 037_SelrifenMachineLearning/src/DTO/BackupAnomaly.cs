/*
 * Defines an ML.NET row of backup id, date and value, read from columns 0, 1 and 2.
 */
using System;
using Microsoft.ML.Data;

namespace Selrifen.MachineLearning.DTO
{
    public class BackupAnomaly
    {
        [LoadColumn(0)]
        public long BackupId { get; set; }

        [LoadColumn(1)]
        public DateTime Date { get; set; }

        [LoadColumn(2)]
        public float value { get; set; }
    }
}
