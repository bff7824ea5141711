/*
 * Extends a time window with how many activities it returned and how long fetching them took.
 */
namespace CohesityHelios.Dto
{
    public class ActivityWithTotalRequest : ActivityRequest
    {
        public int totalActivities { get; set; }

        public double totalRequestTimeTotalMilliseconds { get; set; }
    }
}
