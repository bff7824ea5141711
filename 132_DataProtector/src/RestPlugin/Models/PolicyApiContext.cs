/*
 * Carries one cell manager name and the lists this plugin works from: specifications, clients,
 * schedule overviews and schedule specifications, applications, time-interval schedules and jobs.
 * It is a plain settable holder with no logic of its own.
 */
using DataProtector.Api.ResponseModels;
using DataProtector.RestPlugin.Models.ApiResponse;
using System.Collections.Generic;

namespace DataProtector.RestPlugin.Models
{
    internal class PolicyApiContext
    {
        public string CellManagerName { get; set; }
        public List<Specification> Specifications { get; set; }
        public List<Client> Clients { get; set; }
        public List<ScheduleOverview> ScheduleOverviews { get; set; }
        public List<Application> Applications { get; set; }
        public List<ScheduleSpecification> ScheduleSpecifications { get; set; }
        public List<TimeIntervalSchedule> AllTimes { get; set; }
        public List<Job> Jobs { get; set; }
    }
}
