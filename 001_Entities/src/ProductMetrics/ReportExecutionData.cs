/*
 * One record of a report action, with its start and end times, user, action type, criteria id, and
 * derived-report and operation identifiers. Each property is bound to a result column through its
 * FieldName attribute, and the class has no behavior.
 */
namespace Entities.ProductMetrics {
using System;
using Common;
using Common.Enums;

	public class ReportExecutionData
	{
		[FieldName("reportdata_id")]
		public int Id { get; set; }

		[FieldName("start_time")]
		public DateTime StartTime { get; set; }

		[FieldName("end_time")]
		public DateTime EndTime { get; set; }

		[FieldName("user_id")]
		public string User { get; set; }

		[FieldName("action_type")]
		public EReportDataActionType ActionType { get; set; }

		[FieldName("criteria_id")]
		public int CriteriaId { get; set; }

        [FieldName("reportderivedtype_guid")]
        public Guid DerivedReportGuid { get; set; }

        [FieldName("operation_guid")]
        public Guid OperationGuid { get; set; }

        [FieldName("reportderivedtype_id")]
        public Guid DerivedReportId { get; set; }
	}
}
