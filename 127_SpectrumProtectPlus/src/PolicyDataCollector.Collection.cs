/*
 * Gathers backup-policy data from a REST service into collections the caller supplies. Storage
 * profiles are read first and each becomes a PolicyInfo, with one PolicySchedule per subpolicy,
 * indexed by profile name. Hypervisors are then listed, and each one's VM list is fetched. VMs are
 * linked to policies through the storage-profile names they carry, which yields Client and
 * PolicyClient records. SQL and Oracle database searches are handed to CollectApplicationPolicy
 * with the same name index, so the profile step has to run before every later step. Every request
 * blocks on the shared _client, whose default headers are reset at the start.
 */
using System;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Threading.Tasks;

using Selrifen.ManagedAPI;

namespace SpectrumProtectPlus
{
    partial class PolicyDataCollector
    {
        /// <summary>
        /// The four collections are only added to and never reassigned. Entries the caller passes
        /// in are kept, and new results are appended. In the code here, policyTargetList is filled
        /// only through CollectApplicationPolicy.
        /// </summary>
        public void CollectPolicy(
            ref List<PolicyInfo> policyInfoList,
            ref Dictionary<string, List<PolicyClient>> policyClientDictionary,
            ref List<PolicyTarget> policyTargetList,
            ref List<PolicySchedule> policyScheduleList
        )
        {
            List<ProtectionJob> protectionJobList = new List<ProtectionJob>();

            // Clearing first drops any headers left from earlier use of the shared _client. The
            // JSON Accept header and the session-id header then go out on every request below,
            // including those inside CollectApplicationPolicy.
            _client.DefaultRequestHeaders.Clear();
            _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            _client.DefaultRequestHeaders.Add("x-endeavour-sessionid", _sessionId);

            // Storage profile
            // This is done first to enable client and target knowledge later
            Dictionary<string, PolicyInfo> storageProfileDictionary = new Dictionary<string, PolicyInfo>();
            Logger.LogInfo("CollectPolicy: Collecting storageprofile");
            string url = "/api/spec/storageprofile";
            using (Task<System.Net.Http.HttpResponseMessage> hrm = _client.GetAsync(url))
            {
                // The async calls are waited on synchronously, so each request finishes before the
                // next one starts.
                hrm.Wait();
                using (Task<string> sr = hrm.Result.Content.ReadAsStringAsync())
                {
                    sr.Wait();
                    string contents = sr.Result;
                    // On a non-success status the profile step adds nothing and gives no warning.
                    // Later steps then find no profile names to match.
                    if (hrm.Result.IsSuccessStatusCode)
                    {
                        dynamic graph = _serializer.DeserializeObject(contents);
                        // The try block wraps each profile on its own. A missing "storageprofiles"
                        // key at this level is outside it and propagates out of CollectPolicy.
                        foreach (dynamic sp in graph["storageprofiles"])
                        {
                            try
                            {
                                PolicyInfo policy = new PolicyInfo
                                {
                                    PolicyID = sp["id"],
                                    PolicyName = sp["name"],
                                    PolicyDescription = sp["description"],
                                    PolicyType = sp["type"],
                                    Enabled = true,
                                };

                                PolicyInfo policyNew = policy;

                                foreach (dynamic spec in sp["spec"]["subpolicy"])
                                {
                                    policyNew.PolicyType = policy.PolicyType + " " + spec["type"];

                                    // When a subpolicy has no description, its name is used
                                    // instead.
                                    string scheduleDescription = spec.ContainsKey("description") ? spec["description"] : spec["name"];

                                    PolicySchedule policyScheduleNew = new PolicySchedule
                                    {
                                        ScheduleID = spec["id"] + "_" + spec["name"],
                                        ScheduleName = spec["name"],
                                        ScheduleType = spec["type"],
                                        CanonicalLevel = "Unknown",
                                        Description = scheduleDescription,
                                        EffectiveDate = SelrifenUtils.FromSelrifenDate(Convert.ToInt64(spec["trigger"]["activateDate"]))
                                    };

                                    // The trigger type replaces the subpolicy type set a few lines
                                    // above. For example, name "Gold" with trigger type "DAILY"
                                    // and frequency 1 becomes "Gold DAILY 1".
                                    policyScheduleNew.ScheduleType = spec["trigger"]["type"];
                                    policyScheduleNew.ScheduleName = string.Format("{0} {1} {2}", policyScheduleNew.ScheduleName, spec["trigger"]["type"], spec["trigger"]["frequency"]);

                                    // The schedule and the policy reference each other, and the
                                    // schedule is also added to the flat list the caller receives.
                                    policyScheduleNew.PolicyInfo = policyNew;
                                    policyNew.PolicySchedule.Add(policyScheduleNew);

                                    policyScheduleList.Add(policyScheduleNew);
                                }
                                policyInfoList.Add(policyNew);
                                // The index is keyed by profile name because VMs refer to profiles
                                // by name. A duplicate name makes Add throw, which the catch below
                                // logs. The policy has already been added to policyInfoList by
                                // then.
                                storageProfileDictionary.Add(policyNew.PolicyName, policyNew);
                            }
                            catch (Exception ex)
                            {
                                Logger.LogWarn("policy: " + ex.Message);
                            }
                        }
                    }
                }
            }

            // Hypervisors
            Logger.LogInfo("CollectPolicy: Collecting hypervisor");
            url = "/api/hypervisor";
            List<HypervisorOrApplication> haList = new List<HypervisorOrApplication>();
            using (Task<System.Net.Http.HttpResponseMessage> hrm = _client.GetAsync(url))
            {
                hrm.Wait();
                using (Task<string> sr = hrm.Result.Content.ReadAsStringAsync())
                {
                    sr.Wait();
                    string contents = sr.Result;
                    if (hrm.Result.IsSuccessStatusCode)
                    {
                        dynamic graph = _serializer.DeserializeObject(contents);
                        foreach (dynamic hypervisor in graph["hypervisors"])
                        {
                            try
                            {
                                HypervisorOrApplication ha = new HypervisorOrApplication
                                {
                                    Name = hypervisor["name"],
                                    clients = hypervisor["links"]["vms"]["href"]
                                };

                                haList.Add(ha);
                            }
                            catch (Exception ex)
                            {
                                Logger.LogWarn("hypervisor: " + ex.Message);
                            }
                        }
                    }
                }
            }

            // Hypervisor vms
            Logger.LogInfo("CollectPolicy: Collecting vms");

            // This single try covers the whole hypervisor loop. An exception outside the per-VM
            // try, such as a failed request, skips all remaining hypervisors.
            try
            {
                foreach (HypervisorOrApplication ha in haList)
                {
                    url = ha.clients;
                    // The href is passed by reference, so FixHref may rewrite it before it is used
                    // as the request URL.
                    FixHref(ref url);
                    using (Task<System.Net.Http.HttpResponseMessage> hrm = _client.GetAsync(url))
                    {
                        hrm.Wait();
                        using (Task<string> sr = hrm.Result.Content.ReadAsStringAsync())
                        {
                            sr.Wait();
                            string contents = sr.Result;
                            if (hrm.Result.IsSuccessStatusCode && contents != null)
                            {
                                dynamic graph = _serializer.DeserializeObject(contents);
                                foreach (dynamic vm in graph["vms"])
                                {
                                    try
                                    {
                                        // A VM without storageProfiles adds nothing. Profile names
                                        // that are not in the index are ignored by the TryGetValue
                                        // check.
                                        if (vm["storageProfiles"] != null)
                                            foreach (dynamic sp in vm["storageProfiles"])
                                            {
                                                PolicyInfo policy = null;
                                                if (storageProfileDictionary.TryGetValue(sp, out policy))
                                                {
                                                    Client client = new Client
                                                    {
                                                        ClientName = vm["name"]
                                                    };
                                                    // Each matching profile reassigns the entry for this
                                                    // VM name, so a VM yields one Client regardless of
                                                    // how many profiles match.
                                                    _clients[vm["name"]] = client;

                                                    // Establish PolicyClient records, too
                                                    PolicyClient pc = new PolicyClient
                                                    {
                                                        ClientID = vm["name"],
                                                        ClientName = vm["name"],
                                                        ClientPlatform = vm["hypervisorType"],
                                                        PolicyID = policy.PolicyID,
                                                        PolicyInfo = policy
                                                    };
                                                    // The first client for a policy id creates its list.
                                                    // After that, clients are deduplicated by name
                                                    // within that list. For example, VM "web01" reached
                                                    // through two hypervisors with profile "Gold" is
                                                    // recorded once under Gold's PolicyID.
                                                    if (!policyClientDictionary.ContainsKey(pc.PolicyID))
                                                    {
                                                        policyClientDictionary.Add(pc.PolicyID, new List<PolicyClient>());
                                                        policyClientDictionary[pc.PolicyID].Add(pc);
                                                    }
                                                    else
                                                    {
                                                        if (!policyClientDictionary[pc.PolicyID].Exists(c => c.ClientName == pc.ClientName))
                                                            policyClientDictionary[pc.PolicyID].Add(pc);
                                                    }
                                                }
                                            }
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.LogWarn("vm: " + ex.Message);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarn("Collecting vms: " + ex.Message);
            }

            // Database sql
            Logger.LogInfo("CollectPolicy: Collecting database sql");
            // One page of up to 10000 SQL databases is requested. CollectApplicationPolicy
            // receives the same profile index and the same client and target collections.
            url = "/api/application/search?resourceType=database&from=hlo&applicationType=sql&pageSize=10000";
            CollectApplicationPolicy(url, storageProfileDictionary, ref policyClientDictionary, ref policyTargetList);

            // Database oracle
            Logger.LogInfo("CollectPolicy: Collecting database oracle");
            // Oracle databases go through the same path with the same page size.
            url = "/api/application/search?resourceType=database&from=hlo&applicationType=oracle&pageSize=10000";
            CollectApplicationPolicy(url, storageProfileDictionary, ref policyClientDictionary, ref policyTargetList);
        }
    }
}
