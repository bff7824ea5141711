/*
 * Extends ReportView with schedule, timezone, user SQL, date window and criteria fields, each tied
 * by a FieldName attribute to a lower-case field name.
 */
using Common;
using Common.Enums;
using System;

namespace Entities.Reports
{
    public class BaseReport :  ReportView
    {
        [FieldName("reportdesc")]
        public string ReportDescription { get; set; }

        /// <summary>
        /// ScheduleId and CriteriaSetId are nullable, so a report may carry neither, while
        /// TimezoneId is a plain int that defaults to 0.
        /// </summary>
        [FieldName("schedule_id")]
        public Nullable<int> ScheduleId { get; set; }

        [FieldName("timezone_id")]
        public int TimezoneId { get; set; }

        [FieldName("scheduledyesno")]
        public bool IsScheduled { get; set; }

        [FieldName("priority")]
        public ESchedulePriority SchedulePriority { get; set; }

        [FieldName("usersql")]
        public string UserSQL { get; set; }

        /// <summary>
        /// StartDate and EndDate may each be null, and nothing here checks that the start precedes
        /// the end.
        /// </summary>
        [FieldName("reportstartdatetime")]
        public Nullable<DateTime> StartDate { get; set; }

        [FieldName("reportenddatetime")]
        public Nullable<DateTime> EndDate { get; set; }

        [FieldName("daterangetype")]
        public EDateType DateRangeType { get; set; }

        [FieldName("criteriadesc")]
        public string CriteriaDescription { get; set; }

        [FieldName("querycriteriaset_id")]
        public Nullable<Int32> CriteriaSetId { get; set; }  
    }
}
