/*
 * Declares the backend data calls the services use: jobs by date range or still in progress, each
 * with an optional endpoint-data flag, plus a version string and the company list.
 */
using PelveVelMetallic.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelveVelMetallic.Dto.Companies;


namespace PelveVelMetallic.IoC.Repositories
{
    public interface IApiRepository
    {
        Task<List<Job>> GetJobs(DateTime startDate, DateTime endDate, bool collectEndpointData = false);
        Task<List<Job>> GetInProgressJobs(bool collectEndpointData = false);
        Task<string> GetVersion();
        Task<List<ListCompanyResponse>> GetCompanies();

    }
}
