/*
 * Wraps the NetWorker REST endpoints as typed GET calls. Each method builds an endpoint path and
 * an optional "q" query, then hands them to the base class's ExecuteGetRequest. The list methods
 * unwrap the collection property from the response envelope. The two job queries filter on a time
 * range whose bounds are formatted by DateTimeWithZone.
 */
using System;
using System.Collections.Generic;
using Networker.RestApi.Models;
using static Networker.RestApi.Models.ProtectionPolicies;
using Networker.RestApi.Utils;

namespace Networker.RestApi.Api
{
    internal class NetworkerApi : RestApi
    {
        public NetworkerApi(RestApiProperties apiCredentials) : base(apiCredentials)
        {
        }

        internal GetJobs GetJobs(DateTime start, DateTime end)
        {
            var queryParams = new Dictionary<string, string>();
            // Filters on end time with the range syntax field:["from" TO "to"], so this returns
            // the jobs whose end time falls within the range.
            string query = $"endTime:[\"{DateTimeWithZone.ToStringWithZone(start)}\" TO \"{DateTimeWithZone.ToStringWithZone(end)}\"]";

            queryParams.Add("q", query);

            return ExecuteGetRequest<GetJobs>("jobs", queryParams);
        }

        internal GetJobs GetJobsByStartTime(DateTime start, DateTime end, string state)
        {
            var queryParams = new Dictionary<string, string>();
            // Same range filter, but on start time, joined with "and" to a state filter. The state
            // value is inserted unquoted, exactly as the caller passes it.
            string query = $"startTime:[\"{DateTimeWithZone.ToStringWithZone(start)}\" TO \"{DateTimeWithZone.ToStringWithZone(end)}\"] and state:{state}";

            queryParams.Add("q", query);

            return ExecuteGetRequest<GetJobs>("jobs", queryParams);
        }

        internal GetPools GetPools()
        {
            return ExecuteGetRequest<GetPools>("pools", null);
        }

        internal Job GetJob(long jobId)
        { 
            return ExecuteGetRequest<Job>($"jobs/{jobId}", null);
        }

        internal List<Volume> GetVolumes()
        {
            return ExecuteGetRequest<GetVolumes>("volumes", null).Volumes;
        }

        internal List<ProtectionGroup> GetProtectionGroups()
        {
            return ExecuteGetRequest<GetProtectionGroups>("protectiongroups", null).ProtectionGroups;
        }

        internal List<Device> GetDevices()
        {
            return ExecuteGetRequest<GetDevices>("devices", null).Devices;
        }
        
        internal List<ClientResponse> GetClients()
        {
            return ExecuteGetRequest<GetClients>("clients", null).Clients;
        }

        internal List<ProtectionPolicy> GetProtectionPolicies()
        {
            // The null-conditional access makes a null response yield null instead of throwing.
            // The other list methods dereference the envelope directly.
            return ExecuteGetRequest<Root>("protectionpolicies", null)?.ProtectionPolicies ?? null;
        }
    }
}
