/*
 * Turns parsed report data into Selrifen policy records and bulk-inserts them through the plugin's
 * repository. The constructor loads a CvRepository from the given file and caches client/target
 * rows. When plan collection is Yes, it also caches plan clients and plan schedule rows.
 * CollectPolicy calls CollectPolicyData, which fills the Clients dictionary through the plugin and
 * builds policies from schedule rows, storage-policy rows and, optionally, plans.
 * AssociateClientsToPolicy, AddClientToPolicy and AddTargetToPolicy link clients and targets to
 * each policy without duplicates. CollectPolicy then inserts clients, policies, policy clients,
 * targets and schedules, in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Selrifen.ManagedAPI;

namespace PelveVel
{
    public class PelveVelPolicyDataCollector : SelrifenPlugin
    {
        #region Members
        /// <summary>
        /// Supplies the CollectPlans switch, the GatherClientInfo call and the Repository that
        /// receives every bulk insert.
        /// </summary>
        private readonly PelveVelPlugin plugin;
        /// <summary>
        /// Built once from the file in the constructor; every later step reads its row collections.
        /// </summary>
        private readonly CvRepository cvRepository;
        /// <summary>
        /// Copy of every client/target row. AssociateClientsToPolicy matches it by ClientFQName, so
        /// a client that is not in this list gets no policy client or target.
        /// </summary>
        private readonly List<CvClientsAndTargets> clientsAndTargets = new List<CvClientsAndTargets>();

        /// <summary>
        /// Plan-to-client rows. This stays empty unless plans are collected and the utility result
        /// has a "Clients" entry.
        /// </summary>
        private readonly List<CvPlanClients> cvPlanClients = new List<CvPlanClients>();
        /// <summary>
        /// Holds one row per PlanId: the first schedule row of each plan that has a non-empty
        /// ScheduleName. CollectPlans turns each row into one Plan policy.
        /// </summary>
        private readonly List<CvPlanSchedules> cvPlans = new List<CvPlanSchedules>();
        /// <summary>
        /// Every plan schedule row, including repeats of a PlanId. CollectPlans filters it by
        /// PlanId to build each plan's schedules.
        /// </summary>
        private readonly List<CvPlanSchedules> cvSchedules = new List<CvPlanSchedules>();
        #endregion

        #region Public Methods
        /// <summary>
        /// Gets all the Clients from the dictionary that
        /// servces as the temporary holding bin for the
        /// results of the SQL query.
        /// </summary>
        /// <returns></returns>
        public List<Client> GetClients()
        {
            // Returns a new list of the dictionary's values. It is empty until CollectPolicyData
            // has let the plugin fill Clients.
            return Clients.Values.ToList();
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Only reads and caches data; nothing reaches the repository until CollectPolicy runs.
        /// </summary>
        public PelveVelPolicyDataCollector(PelveVelPlugin plugin, string file)
        {
            this.plugin = plugin;

            //Parse Data from Cv Reports
            cvRepository = new CvRepository(file);

            foreach (var clntTgt in cvRepository.CvClientsAndTargets)
            {
                clientsAndTargets.Add(clntTgt);
            }

            // Plan clients and schedules are loaded only when plan collection is Yes.
            // CollectPolicyData makes the same check before calling CollectPlans.
            if (this.plugin.CollectPlans == PelvevelYesNo.Yes)
            {
                Logger.LogInfo("PelveVel: Collecting Plans is disabled");
                var planClients = Utility.GetCvPlanClients(cvRepository);
                // Because of the ContainsKey check, TryGetValue replaces the initial empty list
                // only when the key is present.
                if (planClients != null && planClients.Any() && planClients.ContainsKey("Clients"))
                    planClients.TryGetValue("Clients", out cvPlanClients);

                foreach (CvPlanSchedules planSchedule in cvRepository.CvPlanSchedules)
                {
                    cvSchedules.Add(planSchedule);
                    // Every row goes into cvSchedules, but only the first named row per PlanId
                    // goes into cvPlans. For named rows with PlanId 7, 7, 9, cvPlans gets the
                    // first 7 and the 9.
                    if (!string.IsNullOrEmpty(planSchedule.ScheduleName) &&
                        !cvPlans.Any(x => x.PlanId == planSchedule.PlanId))
                    {
                        cvPlans.Add(planSchedule);
                    }
                }
            }
        }

        #endregion

        #region Collect policy information
        /// <summary>
        /// Collects information about polcy 
        /// </summary>
        public void CollectPolicy()
        {
            // CollectPolicyData fills these locals through ref and may also replace them with
            // de-duplicated lists.
            Dictionary<string, List<PolicyClient>> policyClientDictionary = new Dictionary<string, List<PolicyClient>>();
            List<PolicyInfo> policyInfoList = new List<PolicyInfo>();
            List<PolicyTarget> policyTargetList = new List<PolicyTarget>();
            List<PolicySchedule> policyScheduleList = new List<PolicySchedule>();
            List<PolicyClient> policyClientList = new List<PolicyClient>();

            //Collect Information from the "Storage Policy Information Section" Results of the SQL Query
            CollectPolicyData(ref policyInfoList, ref policyClientDictionary, ref policyTargetList, ref policyScheduleList);

            #region Collect Clients
            // Must come after CollectPolicyData, because that call is what fills the Clients
            // dictionary read here.
            List<Client> clients = GetClients();
            Logger.LogInfo("Clients collected {0}", clients?.Count());
            if (clients != null && clients.Any())
            {
                // push the clients
                plugin.Repository.Client.BulkInsert(clients);
            }
            #endregion

            #region Collect Policy Info (Legacy policies)
            Logger.LogInfo("Policy Info collected: {0}...", policyInfoList?.Count());
            if (policyInfoList != null && policyInfoList.Any())
            {
                plugin.Repository.PolicyInfo.BulkInsert(policyInfoList);
            }
            #endregion

            #region Collect Policy Clients
            
            // The dictionary holds one list per PolicyID. Flattening it gives a single list for
            // the bulk insert, with a client repeated once for each policy it belongs to.
            foreach (KeyValuePair<string, List<PolicyClient>> keyvalps in policyClientDictionary)
            {
                policyClientList.AddRange(keyvalps.Value);
            }
            Logger.LogInfo("Policy Clients Collected: {0}...", policyClientList?.Count());

            if (policyClientList != null && policyClientList.Any())
            {
                plugin.Repository.PolicyClient.BulkInsert(policyClientList);
            }
            #endregion

            #region Collect Policy Target Clients
            Logger.LogInfo("Policy Targets Collected: {0}...", policyTargetList?.Count());
            if(policyTargetList != null && policyTargetList.Any())
            {
                plugin.Repository.PolicyTarget.BulkInsert(policyTargetList);
            }

            #endregion

            #region Collect Policy Schedule
            Logger.LogInfo("Policy Schedules collected: {0}...",policyScheduleList?.Count());
            if (policyScheduleList != null && policyScheduleList.Any())
            {
                //all other info should have been added by now
                plugin.Repository.PolicySchedule.BulkInsert(policyScheduleList);
            }
            #endregion

            Logger.LogInfo("Collector.CollectPolicy Done");
        }
        /// <summary>
        /// CollectPolicy collects the Policy Information off of the SQL View that
        /// is the primary source for policy details for Pelvevel, 
        /// the "Storage Policy" information section of the PelveVel SQL DB Query.
        /// </summary>
        public void CollectPolicyData(ref List<PolicyInfo> policyInfoList, ref Dictionary<string, List<PolicyClient>> policyClientDictionary, ref List<PolicyTarget> policyTargetList, ref List<PolicySchedule> policyScheduleList)
        {
            foreach (var v in cvRepository.CvVersionData)
            {
                Logger.LogDomInfo("PelveVel: Server version is {0}",v.SwVersion);
            }
            Logger.LogInfo("Reading policy clients result set...");
            // Fills the Clients field through the plugin; GetClients depends on this call having
            // run.
            plugin.GatherClientInfo(cvRepository, Clients);
            Logger.LogInfo("Finished reading policy clients result set.");

            Logger.LogDomInfo("PelveVel: Collecting policy data ...");
            // Each schedule row yields its own PolicyInfo and PolicySchedule. A policy with
            // several schedule rows therefore produces several equal PolicyInfo objects until the
            // Distinct below.
            foreach (CvPolicyScheduleData reader in cvRepository.CvPolicyScheduleData)
            {
                #region Populate PolicyData Object
                PelveVelPolicyInfoData piData = new PelveVelPolicyInfoData();
                piData.PopulateCvPolicyScheduleData(reader);
                piData.Dump();
                #endregion

                #region Populate Selrifen PolicyInfo Object
                PolicyInfo selrifenPolicyInfo = new PolicyInfo()
                {
                    PolicyID = piData.PolicyId,
                    PolicyName = piData.PolicyName,
                    PolicyDescription = piData.PolicyDescription,
                    PolicyType = piData.PolicyType,
                    Enabled = true
                };
                #endregion
                #region Populate PolicyScheduleData Object
                PelveVelPolicyScheduleData cvPsData = new PelveVelPolicyScheduleData();
                cvPsData.Populate(reader);
                cvPsData.Dump();
                #endregion
                #region Populate Selrifen PolicySchedule Object
                PolicySchedule selrifenPolicySched = new PolicySchedule()
                {
                    ScheduleID = cvPsData.ScheduleId,
                    ScheduleName = cvPsData.ScheduleName,
                    ScheduleType = cvPsData.ScheduleType,
                    CanonicalLevel = cvPsData.CanonicalLevel,
                    Description = cvPsData.Description,
                    PolicyInfo = selrifenPolicyInfo
                };
                // The schedule and the policy point at each other, and the schedule is also kept
                // in the flat list for its own bulk insert.
                selrifenPolicyInfo.PolicySchedule.Add(selrifenPolicySched);
                policyScheduleList.Add(selrifenPolicySched);
                #endregion
                // Clients are keyed by PolicyID and de-duplicated by name, so repeated rows for
                // the same policy and client add nothing new.
                AssociateClientsToPolicy(ref policyClientDictionary,ref policyTargetList,reader.ClientName, selrifenPolicyInfo);
                policyInfoList.Add(selrifenPolicyInfo);
                Logger.LogInfo("PelveVel: Collected policy {0}", selrifenPolicyInfo.PolicyName);
            }

            // Equality is by value fields, not by reference, so the per-row duplicates collapse to
            // one. Reassigning the list is why the lists are passed by ref.
            var policyInfoComparer = new PolicyInfoComparer();
            policyInfoList = policyInfoList.Distinct(policyInfoComparer).ToList();
            PolicyScheduleComparer psComparer = new PolicyScheduleComparer();
            policyScheduleList = policyScheduleList.Distinct(psComparer).ToList();
            // The third count is the number of PolicyIDs that have clients, not the number of
            // clients.
            Logger.LogInfo("PelveVel: Collected standard {0} Policies / {1} Schedules / {2} Clients / {3} Targets"
                    , policyInfoList?.Count, policyScheduleList?.Count, policyClientDictionary?.Count, policyTargetList?.Count);

            if (policyClientDictionary == null)
                policyClientDictionary = new Dictionary<string, List<PolicyClient>>();

            if (policyInfoList == null)
                policyInfoList = new List<PolicyInfo>();

            #region Storage Policies
            // Storage policies use the StoragePolicy string as ID, name and description. Two rows
            // naming the same policy therefore give entries that PolicyInfoComparer treats as
            // equal.
            var backupStoragePolicies = new List<PolicyInfo>();
            foreach (CvStoragePolicy reader in cvRepository.CvStoragePolicy)
            {
                PolicyInfo policyData = new PolicyInfo()
                {
                    PolicyID = reader.StoragePolicy,
                    PolicyName = reader.StoragePolicy,
                    PolicyDescription = reader.StoragePolicy,
                    PolicyType = "Storage Policy",
                    Enabled = true
                };

                if (!backupStoragePolicies.Contains(policyData))
                    backupStoragePolicies.Add(policyData);

                // Creates one policy client per row, keyed by the storage policy name. These
                // clients get no targets, unlike clients added through AssociateClientsToPolicy.
                var policyClientData = new PolicyClient();
                policyClientData.ClientID = reader.ClientName;
                policyClientData.ClientName = reader.ClientName;
                policyClientData.ClientPlatform = reader.OSName;
                policyClientData.PolicyID = reader.StoragePolicy;

                AddClientToPolicy(policyClientData, ref policyClientDictionary);
            }

            // Repeated storage policy names collapse here before the list is appended after the
            // schedule-based policies.
            if (backupStoragePolicies.Count() > 0)
            {
                backupStoragePolicies = backupStoragePolicies?.Distinct(policyInfoComparer).ToList();
                policyInfoList.AddRange(backupStoragePolicies);
            }


            Logger.LogInfo(string.Format("PelveVel: Collected {0} Storage Policies", backupStoragePolicies?.Count()));
            #endregion

            #region Plans
            // Plans are appended last, after the schedule-based and storage policies.
            if (this.plugin.CollectPlans == PelvevelYesNo.Yes)
            {
                CollectPlans(ref policyInfoList, ref policyClientDictionary, ref policyTargetList, ref policyScheduleList);
            }
            #endregion
        }

        /// <summary>
        /// Builds one Plan policy per cvPlans entry, attaches every cvSchedules row with the same
        /// PlanId as a schedule, and associates the plan's clients. New policies and schedules are
        /// de-duplicated and appended to the caller's lists. Clients and targets go straight into
        /// the shared dictionary and target list.
        /// </summary>
        private void CollectPlans(ref List<PolicyInfo> policyInfoList, ref Dictionary<string, List<PolicyClient>> policyClientDictionary, ref List<PolicyTarget> policyTargetList, ref List<PolicySchedule> policyScheduleList)
        {
            #region Plans
            // Collector now will read Plans
            var policies = new List<PolicyInfo>();
            var policySchedules = new List<PolicySchedule>();
            var clientscount = 0;
            Logger.LogDomInfo("PelveVel: Collecting Plans...");

            // Returns before touching the caller's lists when no plan rows were cached, for
            // example when the constructor skipped plan collection.
            if (cvPlans == null || !cvPlans.Any())
            {
                Logger.LogDomInfo("PelveVel: No Plans found...");
                return;
            }

            foreach (var plan in cvPlans)
            {
                #region Policy
                var policyDetails = new PelveVelPolicyInfoData();

                // make the policyid unique by specifying the Id, TaskId, SubTaskId
                var polid = $"{plan.PlanName} ({plan.PlanId}-{plan.TaskId}-{plan.SubTaskId})";
                // PolicyID carries the task and subtask ids, while PolicyName carries only the
                // plan id. For example, PlanName "Gold", PlanId 5, TaskId 12 and SubTaskId 3 give
                // ID "Gold (5-12-3)" and name "Gold (5)". The task ids come from the plan's first
                // named schedule row.
                var policydata = new PolicyInfo()
                {
                    PolicyID = polid,
                    PolicyName = $"{plan.PlanName} ({plan.PlanId})",
                    PolicyType = "Plan",
                    PolicyDescription = plan.PlanName,
                    Enabled = true
                };
                policies.Add(policydata);
                #endregion
                #region Schedule
                var schedules = cvSchedules.Where(x => x.PlanId == plan.PlanId);
                foreach (var schedule in schedules)
                {
                    var scheduleDescription = Utility.GetScheduleDescriptionFromPlanSchedule(schedule);
                    var scheduleName = Utility.GetScheduleNameFromPlanSchedule(schedule);
                    // ScheduleID orders the parts as TaskId-SubTaskId-PlanId, for example
                    // "12-3-5". ScheduleType and CanonicalLevel both take the backup type.
                    var policySchedule = new PolicySchedule()
                    {
                        PolicyID = polid,
                        ScheduleID = $"{schedule.TaskId}-{schedule.SubTaskId}-{schedule.PlanId}",
                        ScheduleName = scheduleName,
                        ScheduleType = schedule.SchedBackupType,
                        CanonicalLevel = schedule.SchedBackupType,
                        Description = scheduleDescription,
                        PolicyInfo = policydata,
                        ScheduleEnabled = true
                    };
                    policydata.PolicySchedule.Add(policySchedule);
                    policySchedules.Add(policySchedule);

                    // Clients are matched once per schedule. A plan with three schedules and two
                    // clients runs the association six times and adds six to clientscount, while
                    // the dictionary still holds each client once per policy.
                    var hasClients = cvPlanClients.Any(x => x.PlanId == schedule.PlanId);
                    if (hasClients)
                    {
                        var clients = cvPlanClients.Where(x => x.PlanId == schedule.PlanId);
                        foreach (var clnData in clients)
                        {
                            AssociateClientsToPolicy(ref policyClientDictionary, ref policyTargetList, clnData.ClientName, policydata);
                            clientscount++;
                        }
                    }
                }
                #endregion
            }
            // Distinct with the value comparers drops entries that are equal in every compared
            // field before they are appended.
            if (policies.Count > 0)
            {
                policies = policies?.Distinct(new PolicyInfoComparer()).ToList();
                policyInfoList.AddRange(policies);
            }
            if (policySchedules.Count > 0)
            {
                policySchedules = policySchedules?.Distinct(new PolicyScheduleComparer()).ToList();
                policyScheduleList.AddRange(policySchedules);
            }
            Logger.LogDomInfo("PelveVel: Collected {0} Plans", policies.Count);
            Logger.LogDomInfo("PelveVel: Collected {0} Schedule Plans", policySchedules.Count);
            Logger.LogDomInfo($"Pelvevel: Collected  {clientscount} clients for schedule plans");
            #endregion
        }

        /// <summary>
        /// Creates a policy client and a target for every client/target row whose ClientFQName
        /// equals clientName. Targets are linked to the client object actually stored in the
        /// dictionary. Returns without adding anything when no such row exists.
        /// </summary>
        private void AssociateClientsToPolicy(ref Dictionary<string, List<PolicyClient>> policyClientDictionary, ref List<PolicyTarget> policyTargetList, string clientName, PolicyInfo policyInfo)
        {
            Logger.LogInfo("PelveVel: Collecting {0} policy clients & targets for {1}", policyInfo.PolicyName, clientName);
            //Make sure the Client in question is defined in the full client/target list
            if (clientsAndTargets == null || !clientsAndTargets.Any(x=>x.ClientFQName == clientName))
            {
                return;
            }
            #region Client/Targets
            var polClientsAndTargets = clientsAndTargets.Where(x => x.ClientFQName == clientName); 
            foreach (var clntTgt in polClientsAndTargets)
            {
                #region Populate Selrifen PolicyClient Object
                // ClientPlatform takes the row's Description field.
                PolicyClient selrifenPolicyClient = new PolicyClient()
                {
                    ClientID = clntTgt.ClientFQName,
                    ClientName = clntTgt.ClientFQName,
                    ClientPlatform = clntTgt.Description,
                    PolicyID = policyInfo.PolicyID,
                    PolicyInfo = policyInfo
                };

                AddClientToPolicy(selrifenPolicyClient, ref policyClientDictionary);
                // AddClientToPolicy keeps an existing client with the same name, so the stored
                // instance is fetched again. Without this, targets from a second row for the same
                // client would attach to an object that was never stored.
                selrifenPolicyClient = policyClientDictionary[selrifenPolicyClient.PolicyID].Find(c => c.ClientName == selrifenPolicyClient.ClientName);

                #endregion

                #region Populate Selrifen PolicyTarget Object
                PolicyTarget selrifenPolicyTarget = new PolicyTarget()
                {
                    TargetID = clntTgt.TargetName,
                    TargetName = clntTgt.TargetName,
                    PolicyClient = selrifenPolicyClient
                };

                AddTargetToPolicy(selrifenPolicyTarget, ref selrifenPolicyClient, ref policyTargetList);

                #endregion
                
            }
            #endregion
        }

        /// <summary>
        /// Creates the PolicyID's list on first use. Later clients whose ClientName is already in
        /// that list are ignored, so the first one added is kept.
        /// </summary>
        private void AddClientToPolicy(PolicyClient client, ref Dictionary<string, List<PolicyClient>> policyClientDictionary)
        {
            if (!policyClientDictionary.ContainsKey(client.PolicyID))
            {
                policyClientDictionary.Add(client.PolicyID, new List<PolicyClient>() { client });
            }
            else
            {
                if (!policyClientDictionary[client.PolicyID].Exists(c => c.ClientName == client.ClientName))
                {
                    policyClientDictionary[client.PolicyID].Add(client);
                }
            }
        }

        /// <summary>
        /// Makes two separate checks. A target joins the client's own list only if that client has
        /// none with the same TargetName. It joins the flat list only if no target of that name is
        /// already there for any client.
        /// </summary>
        private void AddTargetToPolicy(PolicyTarget target, ref PolicyClient targetClient, ref List<PolicyTarget> policyTargetList)
        {
            if (targetClient.PolicyTarget.Count(t => t.TargetName == target.TargetName) == 0) //want to prevent duplicated targets on the client, not just in general
            {
                targetClient.PolicyTarget.Add(target);
            }
            // A target shared by several clients or policies is therefore inserted once, holding
            // the first client it was created for as its PolicyClient.
            if (!policyTargetList.Exists(t => t.TargetName == target.TargetName))
            {
                policyTargetList.Add(target);
            }
        }

        #endregion

        #region Comparer classes

        /// <summary>
        /// Two PolicyInfo values are equal when ID, name, description and type all match. Enabled
        /// and the attached schedules are not compared.
        /// </summary>
        public class PolicyInfoComparer : IEqualityComparer<PolicyInfo>
        {
            public bool Equals(PolicyInfo pi1, PolicyInfo pi2)
            {
                if (pi1.PolicyID == pi2.PolicyID
                    && pi1.PolicyName == pi2.PolicyName
                    && pi1.PolicyDescription == pi2.PolicyDescription
                    && pi1.PolicyType == pi2.PolicyType)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Concatenating the same four fields gives equal objects equal hashes. Different
            /// fields can still share a hash, as with ID "AB" plus name "C" and ID "A" plus name
            /// "BC"; Equals then tells them apart.
            /// </summary>
            public int GetHashCode(PolicyInfo pi)
            {
                return (pi.PolicyID + pi.PolicyName + pi.PolicyDescription + pi.PolicyType).GetHashCode();
            }
        }

        /// <summary>
        /// Schedules match on ID, name, type, canonical level and description. PolicyID and the
        /// linked PolicyInfo are not compared, so schedules equal in these fields are treated as
        /// equal whatever policy they belong to.
        /// </summary>
        public class PolicyScheduleComparer : IEqualityComparer<PolicySchedule>
        {
            public bool Equals(PolicySchedule ps1, PolicySchedule ps2)
            {
                if (ps1.ScheduleID == ps2.ScheduleID
                    && ps1.ScheduleName == ps2.ScheduleName
                    && ps1.ScheduleType == ps2.ScheduleType
                    && ps1.CanonicalLevel == ps2.CanonicalLevel
                    && ps1.Description == ps2.Description)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Uses the same concatenation as PolicyInfoComparer, so equal schedules always hash
            /// alike.
            /// </summary>
            public int GetHashCode(PolicySchedule ps)
            {
                return (ps.ScheduleID + ps.ScheduleName + ps.ScheduleType + ps.CanonicalLevel + ps.Description).GetHashCode();
            }
        }

        #endregion


        /// <summary>
        /// Filled by plugin.GatherClientInfo during CollectPolicyData and read by GetClients.
        /// </summary>
        private readonly Dictionary<string, Client> Clients = new Dictionary<string, Client>();
    }
}
