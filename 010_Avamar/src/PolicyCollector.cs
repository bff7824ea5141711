/*
 * Loads policy data from a PolicyDataSource into keyed lookups, then flattens them into arrays of
 * clients, policies, policy-client links, schedules, targets and options. CollectPolicy must run
 * before any getter: it loads the policies first and passes them to every later fetch, and the
 * getters read the lookups it fills. Each policy supplies lists of client, schedule, dataset and
 * retention ids, and the getters resolve those ids through the matching lookup. Ids not found
 * there are skipped. Most getters emit in dictionary enumeration order.
 */
using Selrifen.ManagedAPI;
using System.Collections.Generic;
using System.Linq;

namespace Avamar
{
    class PolicyCollector
    {
        private PolicyDataSource DataSource { get; set; }

        /// <summary>
        /// Filled by CollectPolicy; each value supplies the id lists that the getters resolve.
        /// </summary>
        private IDictionary<string, AvamarPolicyInfo> policyLookup;
        /// <summary>
        /// Keyed by the client ids that each policy's GetClientIds returns.
        /// </summary>
        private IDictionary<string, AvamarPolicyClient> clientLookup;
        /// <summary>
        /// Holds shared schedule entries by schedule id; GetSchedules copies them once per policy.
        /// </summary>
        private IDictionary<string, PolicySchedule> scheduleLookup;
        private IDictionary<string, AvamarPolicyRetention> retentionLookup;
        /// <summary>
        /// Keyed by dataset id; each dataset yields targets and info options.
        /// </summary>
        private IDictionary<string, AvamarPolicyDataset> datasetLookup;

        /// <summary>
        /// Filled through the out parameter of the schedule fetch and handed back by
        /// GetScheduleOptions.
        /// </summary>
        private List<PolicyScheduleOptions> scheduleOptionList;

        public PolicyCollector(PolicyDataSource policyDataSource)
        {
            DataSource = policyDataSource;
        }

        /// <summary>
        /// Skips null entries and entries whose Client is null, so the array can be shorter than
        /// the lookup.
        /// </summary>
        public Client[] GetClients()
        {
            var clientList = new List<Client>();

            foreach (AvamarPolicyClient client in clientLookup.Values)
            {
                if (client != null && client.Client != null)
                {
                    clientList.Add(client.Client);
                }
            }

            return clientList.ToArray();
        }

        /// <summary>
        /// Adds the wrapped PolicyInfo of every non-null lookup value.
        /// </summary>
        public PolicyInfo[] GetPolicyInfos()
        {
            var policyInfoList = new List<PolicyInfo>();

            foreach (AvamarPolicyInfo policyInfo in policyLookup.Values)
            {
                if (policyInfo != null)
                {
                    policyInfoList.Add(policyInfo.PolicyInfo);
                }
            }

            return policyInfoList.ToArray();
        }

        /// <summary>
        /// For each policy, each of its client ids found in clientLookup yields one PolicyClient
        /// plus nine options keyed by that client id. Ids missing from the lookup are skipped
        /// without logging. Options carry no policy id, so a client in two policies gets its nine
        /// options twice: client c1 in p1 and p2 gives 2 links and 18 options.
        /// </summary>
        public PolicyClient[] GetPolicyClients(out List<PolicyClientOptions> policyClientOptionList)
        {
            var policyClientList = new List<PolicyClient>();
            policyClientOptionList = new List<PolicyClientOptions>();

            foreach (AvamarPolicyInfo policyInfo in policyLookup.Values)
            {
                if (policyInfo != null && policyInfo.PolicyInfo != null)
                {
                    string policyId = policyInfo.PolicyInfo.PolicyID;

                    List<string> clientIdList = policyInfo.GetClientIds();
                    // A null id list leaves the policy without links.
                    if (clientIdList != null)
                    {
                        foreach (string clientId in clientIdList)
                        {
                            if (clientLookup.ContainsKey(clientId))
                            {
                                policyClientList.Add(new PolicyClient()
                                {
                                    PolicyID = policyId,
                                    ClientID = clientId,
                                    ClientName = clientLookup[clientId].Client.ClientName
                                });

                                // Add options that will map to policy details.
                                policyClientOptionList.Add(new PolicyClientOptions() { ClientID = clientId, OptionName = "avamar_client_domain", OptionValue = clientLookup[clientId].Domain });
                                policyClientOptionList.Add(new PolicyClientOptions() { ClientID = clientId, OptionName = "client_addr", OptionValue = clientLookup[clientId].ClientAddress });
                                policyClientOptionList.Add(new PolicyClientOptions() { ClientID = clientId, OptionName = "os_type", OptionValue = clientLookup[clientId].OSType });
                                policyClientOptionList.Add(new PolicyClientOptions() { ClientID = clientId, OptionName = "agent_version", OptionValue = clientLookup[clientId].AgentVersion });
                                policyClientOptionList.Add(new PolicyClientOptions() { ClientID = clientId, OptionName = "contact_name", OptionValue = clientLookup[clientId].ContactName });
                                policyClientOptionList.Add(new PolicyClientOptions() { ClientID = clientId, OptionName = "contact_phone", OptionValue = clientLookup[clientId].ContactPhone });
                                policyClientOptionList.Add(new PolicyClientOptions() { ClientID = clientId, OptionName = "contact_email", OptionValue = clientLookup[clientId].ContactEmail });
                                policyClientOptionList.Add(new PolicyClientOptions() { ClientID = clientId, OptionName = "contact_location", OptionValue = clientLookup[clientId].ContactLocation });
                                policyClientOptionList.Add(new PolicyClientOptions() { ClientID = clientId, OptionName = "contact_notes", OptionValue = clientLookup[clientId].ContactNotes });
                            }
                        }
                    }
                }
            }

            return policyClientList.ToArray();
        }

        /// <summary>
        /// Joins two ids with an underscore: (c1, vol) gives c1_vol, and nesting the call gives
        /// p1_c1_vol.
        /// </summary>
        private string FormUniqueId(string primaryId, string secondaryId)
        {
            return string.Format("{0}_{1}", primaryId, secondaryId);
        }

        /// <summary>
        /// Copies each referenced schedule once per policy that lists it, setting that policy's id
        /// but keeping the shared schedule id. Schedule S used by p1 and p2 gives two rows, both
        /// with ScheduleID S.
        /// </summary>
        public PolicySchedule[] GetSchedules()
        {
            var policyScheduleList = new List<PolicySchedule>();

            foreach (AvamarPolicyInfo policyInfo in policyLookup.Values)
            {
                if (policyInfo != null && policyInfo.PolicyInfo != null)
                {
                    string policyId = policyInfo.PolicyInfo.PolicyID;

                    List<string> scheduleIdList = policyInfo.GetScheduleIds();
                    // Ids without a lookup entry, or whose entry is null, produce no row.
                    foreach (string scheduleId in scheduleIdList)
                    {
                        if (scheduleLookup.ContainsKey(scheduleId))
                        {
                            PolicySchedule xref = scheduleLookup[scheduleId];

                            if (xref != null)
                            {
                                PolicySchedule schedule = new PolicySchedule()
                                {
                                    PolicyID = policyId,
                                    ScheduleID = scheduleId,
                                    ScheduleName = xref.ScheduleName,
                                    Description = xref.Description,
                                    ScheduleType = xref.ScheduleType,
                                    CanonicalLevel = xref.CanonicalLevel,
                                    ScheduleEnabled = xref.ScheduleEnabled,
                                    NumCopies = xref.NumCopies,
                                    EffectiveDate = xref.EffectiveDate
                                };

                                policyScheduleList.Add(schedule);
                            }
                        }
                    }
                }
            }

            return policyScheduleList.ToArray();
        }

        /// <summary>
        /// Returns the options gathered by CollectPolicy as a new array on each call.
        /// </summary>
        public PolicyScheduleOptions[] GetScheduleOptions()
        {
            return scheduleOptionList.ToArray();
        }

        /// <summary>
        /// Expands each policy into one target per client, dataset and dataset target, with the id
        /// policy_client_target. Policy p1 with clients c1 and c2 and one dataset listing targets a
        /// and b gives p1_c1_a, p1_c1_b, p1_c2_a and p1_c2_b.
        /// </summary>
        public PolicyTarget[] GetPolicyTargets()
        {
            IDictionary<string, PolicyTarget> policyTargetDictionary = new Dictionary<string, PolicyTarget>();

            foreach (AvamarPolicyInfo policyInfo in policyLookup.Values)
            {
                if (policyInfo != null && policyInfo.PolicyInfo != null)
                {
                    List<string> clientIdList = policyInfo.GetClientIds();
                    List<string> datasetIdList = policyInfo.GetDatasetIds();

                    // Dataset checks sit inside the client loop, so a missing or null dataset is
                    // logged once per client, and a policy with no clients logs nothing.
                    foreach (string clientId in clientIdList)
                    {
                        foreach (string datasetId in datasetIdList)
                        {
                            if (datasetLookup.ContainsKey(datasetId))
                            {
                                AvamarPolicyDataset dataset = datasetLookup[datasetId];
                                if (dataset != null)
                                {
                                    List<PolicyTarget> targetList = dataset.GetTargets();
                                    if (targetList != null)
                                    {
                                        foreach (PolicyTarget target in targetList)
                                        {
                                            if (target != null)
                                            {
                                                // The target's own id is not reused; the built id
                                                // ties the target to this policy and client.
                                                string newTargetId = FormUniqueId(policyInfo.PolicyInfo.PolicyID, FormUniqueId(clientId, target.TargetName));

                                                // When two datasets of the same policy list the same
                                                // target name for a client, the first target stored
                                                // is kept and the later one is dropped.
                                                if (!policyTargetDictionary.ContainsKey(newTargetId))
                                                {
                                                    policyTargetDictionary.Add(newTargetId, new PolicyTarget()
                                                    {
                                                        PolicyID = policyInfo.PolicyInfo.PolicyID,
                                                        ClientID = clientId,
                                                        TargetID = newTargetId,
                                                        TargetName = target.TargetName
                                                    });
                                                }
                                            }
                                            else
                                            {
                                                Logger.LogWarn("Null PolicyTarget found in policy target list for policy id:{0}, dataset id:{1}", policyInfo.PolicyInfo.PolicyID, datasetId);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Logger.LogWarn("Null PolicyTarget list found for policy id:{0}, dataset id:{1}", policyInfo.PolicyInfo.PolicyID, datasetId);
                                    }
                                }
                                else
                                {
                                    Logger.LogWarn("Null dataset for policy id:{0}, dataset id:{1}", policyInfo.PolicyInfo.PolicyID, datasetId);
                                }
                            }
                            else
                            {
                                Logger.LogWarn("No dataset found for policy id:{0}, dataset id:{1}", policyInfo.PolicyInfo.PolicyID, datasetId);
                            }
                        }

                    }

                }
            }

            // One target per distinct built id.
            return policyTargetDictionary.Values.ToArray();
        }

        /// <summary>
        /// Gathers each policy's dataset options, then its retention options, copying each into a
        /// new option stamped with the policy id. Unknown or null datasets and retentions, and null
        /// option lists, are skipped without logging, unlike in GetPolicyTargets.
        /// </summary>
        public PolicyInfoOptions[] GetPolicyInfoOptions()
        {
            var PolicyInfoOptionsList = new List<PolicyInfoOptions>();

            foreach (AvamarPolicyInfo policyInfo in policyLookup.Values)
            {
                if (policyInfo != null && policyInfo.PolicyInfo != null)
                {
                    string policyId = policyInfo.PolicyInfo.PolicyID;

                    List<string> datasetIdList = policyInfo.GetDatasetIds();

                    foreach (string datasetId in datasetIdList)
                    {
                        if (datasetLookup.ContainsKey(datasetId))
                        {
                            AvamarPolicyDataset dataset = datasetLookup[datasetId];
                            if (dataset != null)
                            {
                                List<PolicyInfoOptions> infoOptions = dataset.GetInfoOptions();
                                if (infoOptions != null)
                                {
                                    foreach (PolicyInfoOptions infoOption in infoOptions)
                                    {
                                        // A new object is built rather than setting PolicyID on
                                        // infoOption, because the copied lists still hold the
                                        // stored option objects.
                                        PolicyInfoOptionsList.Add(new PolicyInfoOptions()
                                        {
                                            PolicyID = policyId,
                                            OptionName = infoOption.OptionName,
                                            OptionValue = infoOption.OptionValue
                                        });
                                    }
                                }
                            }
                        }
                    }

                    // For the same policy, retention options follow all of its dataset options in
                    // the output.
                    List<string> retentionIdList = policyInfo.GetRetentionIds();

                    foreach (string retentionId in retentionIdList)
                    {
                        if (retentionLookup.ContainsKey(retentionId))
                        {
                            AvamarPolicyRetention retention = retentionLookup[retentionId];
                            if (retention != null)
                            {
                                List<PolicyInfoOptions> infoOptions = retention.GetInfoOptions();
                                if (infoOptions != null)
                                {
                                    foreach (PolicyInfoOptions infoOption in infoOptions)
                                    {
                                        PolicyInfoOptionsList.Add(new PolicyInfoOptions()
                                        {
                                            PolicyID = policyId,
                                            OptionName = infoOption.OptionName,
                                            OptionValue = infoOption.OptionValue
                                        });
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return PolicyInfoOptionsList.ToArray();
        }

        /// <summary>
        /// Policies are fetched first because every later fetch takes policyLookup as input;
        /// clients, schedules, retentions and datasets then load in that order. The method returns
        /// true in all cases.
        /// </summary>
        public bool CollectPolicy()
        {
            Logger.LogInfo("Collecting policy ...");

            // ######### Policy #########
            policyLookup = DataSource.GetPolicyInfos();

            // ######### Client #########
            Logger.LogInfo("{0}Fetching clients...{0}", System.Environment.NewLine);
            clientLookup = DataSource.GetClients(policyLookup);

            // ######### Schedules #########
            Logger.LogInfo("{0}Fetching schedules...{0}", System.Environment.NewLine);
            // Schedule options come back through the out parameter into scheduleOptionList.
            scheduleLookup = DataSource.GetSchedules(policyLookup, out scheduleOptionList);

            // ######### Retention #########
            Logger.LogInfo("{0}Fetching retention...{0}", System.Environment.NewLine);
            retentionLookup = DataSource.GetRetentions(policyLookup);

            // ######### Targets #########
            Logger.LogInfo("{0}Fetching targets...{0}", System.Environment.NewLine);
            datasetLookup = DataSource.GetDatasets(policyLookup);

            Logger.LogInfo("Finished collecting policy.");

            return true;
        }
    }

    /// <summary>
    /// Pairs a client entry with the nine detail fields that GetPolicyClients emits as options.
    /// </summary>
    public class AvamarPolicyClient
    {
        public Selrifen.ManagedAPI.Client Client { get; set; }
        public string Domain { get; set; }
        public string ClientAddress { get; set; }
        public string OSType { get; set; }
        public string AgentVersion { get; set; }
        public string ContactName { get; set; }
        public string ContactPhone { get; set; }
        public string ContactEmail { get; set; }
        public string ContactLocation { get; set; }
        public string ContactNotes { get; set; }
    }

    /// <summary>
    /// Holds retention settings as name and value options, which GetPolicyInfoOptions reads.
    /// </summary>
    public class AvamarPolicyRetention
    {
        public string PolicyId { get; set; }
        public string RetentionId { get; set; }

        private List<PolicyInfoOptions> retentionList = new List<PolicyInfoOptions>();

        /// <summary>
        /// Returns a new list, so callers can add to or remove from it without changing the stored
        /// options.
        /// </summary>
        public List<PolicyInfoOptions> GetInfoOptions()
        {
            return new List<PolicyInfoOptions>(retentionList);
        }

        /// <summary>
        /// Ignores null and reports whether the option was stored; duplicates are kept.
        /// </summary>
        public bool AddRetention(PolicyInfoOptions retention)
        {
            bool returnValue = false;

            if (retention != null)
            {
                retentionList.Add(retention);
                returnValue = true;
            }

            return returnValue;
        }
    }
}
