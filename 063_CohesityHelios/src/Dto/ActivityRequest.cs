/*
 * Time window for an activity query, bounded by two long timestamps.
 */
namespace CohesityHelios.Dto
{
    public class ActivityRequest
    {
        public long fromTimeUsecs
        {
            get;
            set;
        }

        public long toTimeUsecs
        {
            get;
            set;
        }
    }
}
