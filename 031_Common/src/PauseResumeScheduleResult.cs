/*
 * Pairs a database outcome code with whether the schedule is paused; each property is tagged with
 * a field name.
 */
#region

using Common.Enums;

#endregion

namespace Common
{
    public class PauseResumeScheduleResult
    {
        public PauseResumeScheduleResult()
        {
        }

        [FieldName("dbResult")]
        public EDBResult DbResult { get; set; }
        [FieldName("schedulePaused")]
        public bool SchedulePaused { get; set; }
    }
}
