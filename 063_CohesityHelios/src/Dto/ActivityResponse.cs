/*
 * Pairs a request with the activities it returned and any sub-requests; both lists start empty, so
 * callers can append without null checks.
 */
using System.Collections.Generic;

namespace CohesityHelios.Dto
{
    public class ActivityResponse
    {
        public ActivityRequest activityRequest { get; set; }
        public List<Activity> activity { get; set; } = new List<Activity>();
        public List<ActivityWithTotalRequest> subActivityRequests { get; set; } = new List<ActivityWithTotalRequest>();
    }
}
