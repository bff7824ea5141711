/*
 * Wraps the REST API client so that each fetch can be recorded or replayed through the capture
 * named by the API object. Each method first asks CaptureUtil whether its tag is playing back. If
 * it is, the method deserializes the recorded result; otherwise it calls the API and passes the
 * result to CreateCaptureTag. Job queries split the requested range into one-day windows. Null
 * results become an empty list or an empty Job.
 */
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Networker.RestApi.Api;
using Networker.RestApi.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Networker.RestApi.Services
{
    internal class NetworkerService
    {
        private NetworkerApi NetWorkerApi { get; set; }
        public NetworkerService(NetworkerApi networkerApi)
        {
            this.NetWorkerApi = networkerApi;
        }

        /// <summary>
        /// Writes the serialized object under the tag only while the capture is recording that tag;
        /// otherwise the call does nothing.
        /// </summary>
        private void CreateCaptureTag(string captureTagName, object obj)
        {
            if (CaptureUtil.Get(this.NetWorkerApi.CaptureName).Capturing(captureTagName))
            {
                CaptureUtil.Get(this.NetWorkerApi.CaptureName).WriteCapture(captureTagName, CaptureUtil.Get(this.NetWorkerApi.CaptureName).DataContractSerializeObject(obj));
            }
        }

        /// <summary>
        /// Walks backward from endDate in one-day windows, queries each window and appends its
        /// jobs, so the newest window's jobs come first. With a start of 00:00 on day 1 and an end
        /// of 12:00 on day 3, the windows are day 2 12:00 to day 3 12:00, then day 1 12:00 to day 2
        /// 12:00, then day 1 00:00 to 12:00. If endDate is not after startDate, no query runs and
        /// the list stays empty.
        /// </summary>
        public List<Job> GetJobs(DateTime startDate, DateTime endDate)
        {
            List<Job> jobs = new List<Job>();
            if (CaptureUtil.Get(this.NetWorkerApi.CaptureName).PlayingBack("GetJobs"))
            {
                jobs = CaptureUtil.Get(this.NetWorkerApi.CaptureName).DataContractDeserializeObject<List<Job>>(CaptureUtil.Get(this.NetWorkerApi.CaptureName).ReadPlayback("GetJobs")).ToList();
            }
            else
            {
                //get all history jobs
                for (DateTime dateTime = endDate; dateTime > startDate; dateTime = dateTime.AddDays(-1))
                {
                    DateTime startTime = dateTime.AddDays(-1);
                    // Clamps the oldest window so that it never starts before startDate.
                    if (startTime < startDate)
                    {
                        startTime = startDate;
                    }
                    var jobResult = NetWorkerApi.GetJobs(startTime, dateTime);
                    if (jobResult?.IsNotEmpty() == true)
                    {
                        jobs.AddRange(jobResult.Jobs);
                    }
                }

                // The merged list is recorded under one tag, so playback returns it without any
                // per-day queries.
                CreateCaptureTag("GetJobs", jobs);
            }
            return jobs;
        }
        public List<Pool> GetPools()
        {
            List<Pool> pools;
            if (CaptureUtil.Get(this.NetWorkerApi.CaptureName).PlayingBack("GetPools"))
            {
                pools = CaptureUtil.Get(this.NetWorkerApi.CaptureName).DataContractDeserializeObject<List<Pool>>(CaptureUtil.Get(this.NetWorkerApi.CaptureName).ReadPlayback("GetPools"));
            }
            else
            {
                // Null becomes an empty list before capture, so a recording holds an empty list
                // rather than null.
                pools = NetWorkerApi.GetPools()?.Pools ?? new List<Pool>();
                CreateCaptureTag("GetPools", pools);
            }
            // This also covers playback data that deserializes to null.
            return pools ?? new List<Pool>();
        }
        internal Job GetJob(long jobId)
        {
            Job jobResultDetails;
            if (CaptureUtil.Get(this.NetWorkerApi.CaptureName).PlayingBack("GetJobId"))
            {
                jobResultDetails = CaptureUtil.Get(this.NetWorkerApi.CaptureName).DataContractDeserializeObject<Job>(CaptureUtil.Get(this.NetWorkerApi.CaptureName).ReadPlayback("GetJobId"));
            }
            else
            {
                jobResultDetails = NetWorkerApi.GetJob(jobId);
                CreateCaptureTag("GetJobId", jobResultDetails);
            }
            // A null result becomes a new Job with default values rather than null.
            return jobResultDetails ?? new Job();
        }

        /// <summary>
        /// Uses the same backward day-by-day walk as GetJobs and passes state to each query. Its
        /// recording tag is separate from the one GetJobs uses.
        /// </summary>
        public List<Job> GetJobsByStartTime(DateTime startDate, DateTime endDate, string state)
        {
            List<Job> jobs = new List<Job>();
            if (CaptureUtil.Get(this.NetWorkerApi.CaptureName).PlayingBack("GetJobsByTime"))
            {
                jobs = CaptureUtil.Get(this.NetWorkerApi.CaptureName).DataContractDeserializeObject<List<Job>>(CaptureUtil.Get(this.NetWorkerApi.CaptureName).ReadPlayback("GetJobsByTime")).ToList();
            }
            else
            {
                for (DateTime dateTime = endDate; dateTime > startDate; dateTime = dateTime.AddDays(-1))
                {
                    DateTime startTime = dateTime.AddDays(-1);
                    if (startTime < startDate)
                    {
                        startTime = startDate;
                    }
                    var jobResult = NetWorkerApi.GetJobsByStartTime(startTime, dateTime, state);
                    if (jobResult?.IsNotEmpty() == true)
                    {
                        jobs.AddRange(jobResult.Jobs);
                    }
                }
                CreateCaptureTag("GetJobsByTime", jobs);
            }
            return jobs;
        }

        public List<Volume> GetVolumes()
        {
            List<Volume> volumes;
            if (CaptureUtil.Get(this.NetWorkerApi.CaptureName).PlayingBack("GetVolumes"))
            {
                volumes = CaptureUtil.Get(this.NetWorkerApi.CaptureName).DataContractDeserializeObject<List<Volume>>(CaptureUtil.Get(this.NetWorkerApi.CaptureName).ReadPlayback("GetVolumes")).ToList();
            }
            else
            {
                volumes = NetWorkerApi.GetVolumes();
                // The raw result is recorded, so a null from the API is captured as null and is
                // replaced with an empty list only on return.
                CreateCaptureTag("GetVolumes", volumes);
            }
            return volumes ?? new List<Volume>();
        }
        public List<Device> GetDevices()
        {
            List<Device> devices;
            if (CaptureUtil.Get(this.NetWorkerApi.CaptureName).PlayingBack("GetDevices"))
            {
                devices = CaptureUtil.Get(this.NetWorkerApi.CaptureName).DataContractDeserializeObject<List<Device>>(CaptureUtil.Get(this.NetWorkerApi.CaptureName).ReadPlayback("GetDevices")).ToList();
            }
            else
            {
                devices = NetWorkerApi.GetDevices();
                CreateCaptureTag("GetDevices", devices);
            }
            return devices ?? new List<Device>();
        }
        public List<ProtectionGroup> GetProtectionGroups()
        {
            List<ProtectionGroup> protectionGroups;
            if (CaptureUtil.Get(this.NetWorkerApi.CaptureName).PlayingBack("GetProtectionGroups"))
            {
                protectionGroups = CaptureUtil.Get(this.NetWorkerApi.CaptureName).DataContractDeserializeObject<List<ProtectionGroup>>(CaptureUtil.Get(this.NetWorkerApi.CaptureName).ReadPlayback("GetProtectionGroups")).ToList();
            }
            else
            {
                protectionGroups = NetWorkerApi.GetProtectionGroups();
                CreateCaptureTag("GetProtectionGroups", protectionGroups);
            }
            return protectionGroups ?? new List<ProtectionGroup>();
        }

        public List<ClientResponse> GetClients()
        {
            List<ClientResponse> clients;
            if (CaptureUtil.Get(this.NetWorkerApi.CaptureName).PlayingBack("GetClients"))
            {
                clients = CaptureUtil.Get(this.NetWorkerApi.CaptureName).DataContractDeserializeObject<List<ClientResponse>>(CaptureUtil.Get(this.NetWorkerApi.CaptureName).ReadPlayback("GetClients")).ToList();
            }
            else
            {
                clients = NetWorkerApi.GetClients();
                CreateCaptureTag("GetClients", clients);
            }
            // As with the other lists, the caller gets an empty list rather than null when
            // playback or the API yields nothing.
            return clients ?? new List<ClientResponse>();
        }

        public List<Models.ProtectionPolicies.ProtectionPolicy> GetProtectionPolicy()
        {
            List<Models.ProtectionPolicies.ProtectionPolicy> protectionPolicies;
            if (CaptureUtil.Get(this.NetWorkerApi.CaptureName).PlayingBack("GetProtectionPolicy"))
            {
                protectionPolicies = CaptureUtil.Get(this.NetWorkerApi.CaptureName).DataContractDeserializeObject<List<Models.ProtectionPolicies.ProtectionPolicy>>(CaptureUtil.Get(this.NetWorkerApi.CaptureName).ReadPlayback("GetProtectionPolicy")).ToList();
            }
            else
            {
                protectionPolicies = NetWorkerApi.GetProtectionPolicies();
                CreateCaptureTag("GetProtectionPolicy", protectionPolicies);
            }
            return protectionPolicies ?? new List<Models.ProtectionPolicies.ProtectionPolicy>();
        }
    }
}
