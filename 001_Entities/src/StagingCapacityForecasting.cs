/*
 * Holds one dated point of a staging capacity forecast for an operation. Actual usage, predicted
 * usage and capacity are each nullable, so a date can carry any subset of them.
 */
using Common;
using System;

namespace Entities
{
	public class StagingCapacityForecasting
    {
        [FieldName("operation_id")]
        public Guid OperationId { get; set; }
        [FieldName("date")]
        public DateTime Date { get; set; }
        [FieldName("actual_usage")]
        public float? ActualUsage { get; set; }
        [FieldName("predicted_usage")]
        public float? PredictedUsage { get; set; }
        [FieldName("capacity")]
        public float? Capacity { get; set; }
    }
}
