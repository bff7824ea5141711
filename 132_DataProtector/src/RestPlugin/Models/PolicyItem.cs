/*
 * Bundles the job, specification, schedule, application, policy info and policy-client records for
 * one policy, and derives display values from whichever of them are set. Each accessor chains ?.
 * and ??, so a missing record gives null or passes to the next source. The client name and the
 * type fall back to "unknown".
 */
using Selrifen.ManagedAPI;
using DataProtector.Api.ResponseModels;
using DataProtector.RestPlugin.Models.ApiResponse;

namespace DataProtector.RestPlugin.Models
{
    internal class PolicyItem
    {

        public Job Job { get; set; }
        public Specification Specification { get; set; }

        public ScheduleOverview ScheduleOverview { get; set; }
        public ScheduleSpecification ScheduleSpecification { get; set; }
        public Application Application { get; set; }
        public PolicyInfo PolicyInfo { get; set; }
        public PolicyClient PolicyClient { get; set; }

        internal string ClientName()
        {
            return Specification?.ClientName ?? "unknown";
        }

        internal string ClientId()
        {
            return PolicyClient?.ClientID;
        }

        internal string PolicyId()
        {
            return PolicyClient?.PolicyID;
        }

        internal string PolicyName()
        {
            // The specification's own policy name wins; the schedule overview's specification name
            // is used only when that is null.
            return Specification?.PolicyName() ?? ScheduleOverview?.SpecificationName;
        }

        internal string PolicyDescription()
        {
            return ScheduleOverview?.ScheduleName;
        }

        internal string SpecificationName()
        {
            // The order is the reverse of PolicyName: the schedule specification comes first, then
            // the specification's policy name.
            return ScheduleSpecification?.SpecificationName ?? Specification?.PolicyName();
        }

        internal string PolicyType()
        {
            // Null when ScheduleSpecification gives no job type and Specification is also unset.
            var policyType = (ScheduleSpecification?.JobType ?? Specification?.PolicyType());
            // Example: job type "Backup" with an Application named "App1" gives "App1 (Backup)".
            // Because ?? passes an empty string through, a JobType of "" is not replaced by the
            // specification's type and ends as "unknown".
            if (policyType?.Length > 0 && Application != null)
            {
                return string.Format("{0} ({1})", Application.Name, policyType);
            }
            else if (policyType?.Length > 0)
            {
                return policyType;
            }

            return "unknown";
        }
    }
}
