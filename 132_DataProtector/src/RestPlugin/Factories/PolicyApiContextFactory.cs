/*
 * Gathers in one pass all the API data that policy building needs for a cell manager. It loads
 * specifications, clients, schedule overviews, applications, schedule specifications and the
 * per-day schedule times. Jobs are then fetched only for the specification types that appear in
 * those schedule times.
 */
using DataProtector.Api.ResponseModels;
using DataProtector.Api.Services;
using DataProtector.RestPlugin.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataProtector.RestPlugin.Factories
{
    internal class PolicyApiContextFactory
    {
        private readonly DataProtectorService _dataProtectorService;

        public PolicyApiContextFactory(DataProtectorService dataProtectorService)
        {
            _dataProtectorService = dataProtectorService;
        }

        public PolicyApiContext Factory(string cellManagerName, DateTime snapshotDate)
        {
            // AllTimes spans the 90 days before snapshotDate up to snapshotDate. A snapshot on day
            // X therefore covers day X minus 90 through X.
            var apiContext = new PolicyApiContext
            {
                CellManagerName = cellManagerName,
                Specifications = _dataProtectorService.GetAllSpecifications(cellManagerName),
                Clients = _dataProtectorService.GetClients(),
                ScheduleOverviews = _dataProtectorService.GetScheduleOverview(cellManagerName),
                Applications = _dataProtectorService.GetApplications(),
                ScheduleSpecifications = _dataProtectorService.GetScheduleSpecifications(),
                AllTimes = _dataProtectorService.GetAllSchedulesByTimeIntervalByDay(cellManagerName, snapshotDate.AddDays(-90), snapshotDate)
            };

            // The Jobs query depends on AllTimes, so it must run after the context is populated,
            // and duplicate types are removed first.
            var specificationTypes = apiContext.AllTimes.Select(x => x.SpecificationType).Distinct();

            // A null job list from the service becomes an empty list, so later code can iterate
            // without a check.
            apiContext.Jobs = _dataProtectorService.GetJobsFromTypes(specificationTypes) ?? new List<Job>();

            return apiContext;
        }
    }
}
