using System;
using System.Collections.Generic;
using System.Linq;
using DataProtector.Api.ResponseModels;
using DataProtector.Api.Services;
using DataProtector.RestPlugin.Models;
using DataProtector.RestPlugin.Models.ApiResponse;

namespace DataProtector.RestPlugin.Factories
{
    internal class PolicyItemFactory
    {
        private readonly DataProtectorService _dataProtectorService;

        public PolicyItemFactory(DataProtectorService dataProtectorService)
        {
            _dataProtectorService = dataProtectorService;
        }

        /// <summary>
        /// Produces one PolicyItem per specification, pairing it with the matching schedule
        /// specification, overview and application.
        /// </summary>
        internal List<PolicyItem> Factory(PolicyApiContext apiContext, PolicyContext policyContext)
        {
            List<PolicyItem> policyItems = new List<PolicyItem>();

            List<Specification> specs = apiContext.Specifications;
            // This sorts the context's own list in place, so callers see the new order too.
            List<ScheduleOverview> scheduleOvervies = apiContext.ScheduleOverviews;

            // sort the overviews list from the latest ScheduledStartDate to the earliest
            scheduleOvervies.Sort((a, b) => -(a?.ScheduledStartDate?.CompareTo(b?.ScheduledStartDate) ?? 0));

            List<ScheduleSpecification> scheduleSpecifications = apiContext.ScheduleSpecifications;

            foreach (Specification specification in specs)
            {
                // Retieve from the ScheduleSpecification list the element that corresponds wtih the SpecificationName
                // since ScheduleSpecification.JobType will be NULL when the Specification isn't scheduled
                ScheduleSpecification scheduleSpecification = scheduleSpecifications.FirstOrDefault(t => t.SpecificationName.CompareTo(specification.SpecificationName) == 0);

                // Retrieve from the ScheduleOverview list the element that corresponds with the SpecificationName
                ScheduleOverview scheduleOverview = scheduleOvervies.FirstOrDefault(t => t.SpecificationName.CompareTo(specification.SpecificationName) == 0);

                // A scheduled job type takes precedence over the specification's own policy type;
                // both are lowercased so the application match ignores case.
                string type = scheduleSpecification?.JobType ?? specification.PolicyType();
                type = type?.ToLower();

                // Join the Specification.PolicyType() with the ApiResponse.Application.SpecificationType
                Application application = apiContext.Applications?.FirstOrDefault(t => t.SpecificationType?.ToLower()?.CompareTo(type) == 0);

                // Schedule parts may be null when no entry matches the specification name.
                PolicyItem item = new PolicyItem
                {
                    Specification = specification,
                    ScheduleOverview = scheduleOverview,
                    ScheduleSpecification = scheduleSpecification,
                    Application = application
                };

                policyItems.Add(item);
            }

            return policyItems;
        }
    }
}
