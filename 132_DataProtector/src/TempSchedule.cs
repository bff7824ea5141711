/*
 * Holds one policy's schedule while it is being assembled. It pairs a policy ID, fixed at
 * construction, with a new PolicySchedule and intermediate timing values such as the time of day,
 * interval, year and one-time date.
 */
using System;
using Selrifen.ManagedAPI;
namespace DataProtector
{
    internal class TempSchedule
    {
        public TempSchedule(string policyId)
        {
            PolicyId = policyId;
            Schedule = new PolicySchedule();
        }

        public string PolicyId { get; private set; }
        public string TypeInName { get; set; }
        public PolicySchedule Schedule { get; set; }
        public string AtTime { get; set; }
        public int OccurenceInterval { get; set; }
        public int? Year { get; set; }
        public DateTime? OneTimeSchedule { get; set; }
        public PolicyCalendar TempCalander { get; set; }
    }
}
