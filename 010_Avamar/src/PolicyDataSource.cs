/*
 * Reads backup policy data from a PostgreSQL database through SQL views and turns it into
 * dictionaries of policies, clients, schedules, retentions and datasets. GetPolicyInfos must run
 * first: its result, keyed by the domain-qualified policy path, is passed to every other public
 * Get method. Those methods look up each row's policy in that dictionary, record the link on the
 * matching AvamarPolicyInfo, and return their own items keyed by their own id. Rows with an empty
 * id, an unknown policy or a repeated id are logged and skipped, so each result keeps the first
 * row seen per id.
 */
using Npgsql;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Selrifen.ManagedAPI;

namespace Avamar
{
    /// <summary>
    /// Collects policy-related data for one database connection. Every query comes from the fixed
    /// SQL strings held in this class and runs through the inherited GetResult. Each result set is
    /// read from its first table only, with every cell turned into a string through ToString, so
    /// database nulls arrive as empty strings and fall into the IsNullOrEmpty checks used
    /// throughout.
    /// </summary>
    class PolicyDataSource : AvamarDataSource
    {
        /// <summary>
        /// Builds the client query per call so that the current UseDisplayClientName setting is
        /// read each time the text is built, not once at construction.
        /// </summary>
        private string PolicyClientSql
        {
            get
            {
                // Picks which client column is exposed under the alias clientName; GetClients
                // reads that alias for both the client's name and its dictionary key, so this
                // choice decides how clients are named and merged.
                var clientNameColumn = string.Format(" , {0} AS clientName", Properties.UseDisplayClientName ? "c.display_client_name" : "c.client_name");
                // The clientName column has to sit between the two parts, because part1 ends with
                // the policyName column and part2 begins with a leading comma for the next column,
                // and the ORDER BY at the end of part2 sorts on this alias.
                return string.Format("{0} {1} {2}", PolicyClientSql_part1, clientNameColumn, PolicyClientSql_part2);
            }
        }

        /// <summary>
        /// Factory that returns null rather than throwing: it returns null when properties is null,
        /// when any of Server, Port, Database or UserName is null or empty, or when constructing
        /// the instance throws. Callers must check the result before use.
        /// </summary>
        public static PolicyDataSource GetInstance(AvamarProperties properties)
        {
            PolicyDataSource instance = null;
            // Password is the one connection field not required here; an empty password is
            // accepted.
            if(properties != null &&
                !string.IsNullOrEmpty(properties.Server) &&
                !string.IsNullOrEmpty(properties.Port) &&
                !string.IsNullOrEmpty(properties.Database) &&
                !string.IsNullOrEmpty(properties.UserName))
            {
                // Writes back to the caller's properties object, so after this call the caller's
                // Password is an empty string rather than null.
                if(properties.Password == null)
                {
                    properties.Password = string.Empty;
                }
                // Any exception from the constructor, including from the base AvamarDataSource
                // constructor, is caught here; only its message is logged, and the result stays
                // null.
                try
                {
                    instance = new PolicyDataSource(properties);
                }
                catch(Exception e)
                {
                    instance = null;
                    Logger.LogDomError("Error while connecting to Avamar data base:'{0}'", e.Message);
                }
            }
            return instance;
        }

        #region SQLs

        /// <summary>
        /// Produces one row per group. The policy path is the domain joined to the name with a
        /// single slash: domain '/' and name 'Gold' give '/Gold', while domain '/clients' gives
        /// '/clients/Gold'. This same CASE expression is repeated in the client, schedule,
        /// retention and dataset queries, so their policyName values match the keys built from this
        /// query. group_type is mapped to a display type, with both vCenter kinds mapped to
        /// 'vCenter' and any other value to 'Unknown'.
        /// </summary>
        private readonly string PolicyInfoSql = @"SELECT
      CASE
         WHEN domain = '/' THEN domain || name
         ELSE domain || '/' || name
      END AS policyName
    , name AS description
    , CASE
        WHEN group_type = 'REGULAR' THEN 'Backup'
        WHEN group_type = 'REPLICATE' THEN 'Replicate'
        WHEN group_type = 'VCENTER' THEN 'vCenter'
        WHEN group_type = 'DEFAULT_VCENTER' THEN 'vCenter'
        ELSE 'Unknown'
      END AS policyType 
    , enabled
FROM v_groups ";

        /// <summary>
        /// First half of the client query; it yields the client id and the same domain-qualified
        /// policy path as PolicyInfoSql, so rows can be matched to policy keys.
        /// </summary>
        private readonly string PolicyClientSql_part1 = @"
SELECT
      c.cid AS clientId
    , CASE
         WHEN g.domain = '/' THEN g.domain || g.name
         ELSE g.domain || '/' || g.name
      END AS policyName ";

        /// <summary>
        /// The domain column is the part of full_domain_name before '/client_name'. For
        /// full_domain_name '/clients/host1' and client_name 'host1', POSITION finds '/host1' at 9
        /// and SUBSTRING keeps characters 1 to 8, giving '/clients'. When the match is at position
        /// 1, or absent so POSITION returns 0, the domain is '/'. backed_up_ts is rendered as
        /// 'YYYY-MM-DD HH24:MI:SS' text, which sorts in time order, so within rows of the same
        /// clientName the latest backup comes first, and GetClients keeps the first row it sees per
        /// name.
        /// </summary>
        private readonly string PolicyClientSql_part2 = @"   , c.full_domain_name AS description
    , CASE
        WHEN POSITION(('/' || c.client_name) in full_domain_name) > 1
         THEN SUBSTRING(full_domain_name, 1, POSITION(('/' || c.client_name) in full_domain_name) - 1)
         ELSE '/'
      END as domain
    , client_addr AS client_addr
    , os_type
    , agent_version
    , contact_name
    , contact_phone
    , contact_email
    , contact_location
    , contact_notes
    , to_char(backed_up_ts, 'YYYY-MM-DD HH24:MI:SS') AS backed_up_ts
    , COALESCE(client_type, 'Unknown') client_type	
FROM v_group_members gm
JOIN v_groups g
   ON g.domain = gm.domain
   AND g.name = gm.group_name
JOIN v_clients_2 c
   ON c.cid = gm.cid
ORDER BY clientName, backed_up_ts DESC
 ";

        /// <summary>
        /// One row per group and its schedule. scheduleId is the schedule's domain path plus '/'
        /// plus its name, with the root domain written as empty so the root schedule 'Daily'
        /// becomes '/Daily' rather than '//Daily'. The level is always the literal 'Full';
        /// startTime and duration are formatted as date-time text so AddPolicyScheduleOption can
        /// parse them back with DateTime.TryParse.
        /// </summary>
        private readonly string PolicyScheduleSql = @"SELECT 
      CASE 
         WHEN g.domain = '/' THEN g.domain || g.name 
         ELSE g.domain || '/' || g.name 
      END AS policyName
    , CASE
        WHEN s.domain = '/' THEN ''
        ELSE s.domain
      END || '/' || s.name AS scheduleId
    , s.name
    , description
    , 'Full' AS level
    , recur_interval AS scheduleType 
    , to_char(s.start_time, 'YYYY-MM-DD HH24:MI:SS') AS startTime 
    , to_char(s.total_duration, 'YYYY-MM-DD HH24:MI:SS') AS duration 
FROM v_groups g 
JOIN v_schedules_2 s 
   ON g.schedule_domain = s.domain 
   AND g.schedule_name = s.name ";

        /// <summary>
        /// Returns every recurrence row of each schedule used by at least one group. The inner
        /// DISTINCT collapses schedules shared by several groups, so a recurrence row is not
        /// repeated once per group. scheduleId is built exactly as in PolicyScheduleSql so
        /// GetSchedules can find these options by the same key.
        /// </summary>
        private readonly string PolicyScheduleRecurrenceSql = @"SELECT 
      ps.scheduleId 
    , ps.scheduleType 
    , sr.modifier 
    , sr.value AS startOn 
FROM v_sch_recurrence sr 
JOIN (
    SELECT DISTINCT 
        CASE
            WHEN s.domain = '/' THEN ''
            ELSE s.domain
        END || '/' || s.name AS scheduleId
       , s.domain 
       , s.name 
       , s.recur_interval AS scheduleType 
    FROM v_groups g 
    JOIN v_schedules_2 s 
        ON g.schedule_domain = s.domain 
        AND g.schedule_name = s.name 
) ps 
   ON ps.domain = sr.domain 
   AND ps.name = sr.name ";

        /// <summary>
        /// One row per group and its retention policy. unit is mapped from 1 to 4 into DAYS, WEEKS,
        /// MONTHS or YEARS and any other value into 'Unknown'. policy_no comes back as policyType
        /// and picks the branch in GetRetentions; daily, weekly, monthly and yearly are read only
        /// for policyType 0, and expiration_date is read as milliseconds only for policyType 2.
        /// </summary>
        private readonly string PolicyRetentionSql = @"SELECT 
      CASE 
         WHEN g.domain = '/' THEN g.domain || g.name 
         ELSE g.domain || '/' || g.name 
      END AS policyName
    , pol_id AS retentionId
    , rp.name
    , policy_no AS policyType
    , duration
    , expiration_date AS expirationDateMSec
    , CASE
        WHEN rp.unit = 1 THEN 'DAYS'
        WHEN rp.unit = 2 THEN 'WEEKS'
        WHEN rp.unit = 3 THEN 'MONTHS'
        WHEN rp.unit = 4 THEN 'YEARS'
        ELSE 'Unknown'
      END AS unit
    , daily AS repDayCount 
    , weekly AS repWeekCount 
    , monthly AS repMonthCount 
    , yearly AS repYearCount 
FROM v_groups g 
JOIN v_retention_policies rp 
   ON g.retention_domain = rp.domain 
   AND g.retention_name = rp.name ";

        /// <summary>
        /// Links each group to its dataset. datasetId is the key used in GetDatasets; datasetName
        /// uses the same root-domain rule as schedule ids, so the root dataset 'Base' becomes
        /// '/Base'.
        /// </summary>
        private readonly string PolicyDatasetSql = @"SELECT 
      CASE 
         WHEN g.domain = '/' THEN g.domain || g.name 
         ELSE g.domain || '/' || g.name 
      END AS policyName 
    , ds.ds_id AS datasetId 
    , CASE
        WHEN ds.domain = '/' THEN ''
        ELSE ds.domain
      END || '/' || ds.name 
        AS datasetName 
FROM v_groups g 
JOIN v_datasets ds 
   ON g.dataset_domain = ds.domain 
   AND g.dataset_name = ds.name ";

        /// <summary>
        /// Lists backup targets per dataset. A target whose value is 'ALL' is shown as 'All '
        /// followed by the plugin name, so such rows stay distinguishable per plugin; any other
        /// value is shown as stored.
        /// </summary>
        private readonly string PolicyDatasetTargetSql = @"SELECT 
      ds.ds_id AS datasetId 
    , CASE
        WHEN ds.domain = '/' THEN ''
        ELSE ds.domain
      END || '/' || ds.name 
        AS datasetName 
    , CASE 
         WHEN t.value = 'ALL' THEN 'All ' || t.plugin_name
         ELSE t.value
      END AS target
FROM v_datasets ds 
JOIN v_ds_targets t 
   ON ds.domain = t.domain 
   AND ds.name = t.dataset_name ";

        /// <summary>
        /// Combines include and exclude rules of every dataset, tagging each row 'Include' or
        /// 'Exclude'; GetDatasets uses that tag as the option name prefix. UNION rather than UNION
        /// ALL drops rows that are identical in every column, so an identical rule listed twice
        /// yields one option.
        /// </summary>
        private readonly string PolicyTargetIncludeExcludeSql = @"SELECT 
         ds.ds_id AS datasetId
       , CASE
           WHEN ds.domain = '/' THEN ''
           ELSE ds.domain
         END || '/' || dsi.dataset_name AS datasetName
       , 'Include' AS includeExclude 
       , dsi.value AS target 
       , dsi.plugin_name AS description 
   FROM v_ds_includes dsi 
   JOIN v_datasets ds 
       ON ds.domain = dsi.domain 
        AND ds.name = dsi.dataset_name 
UNION 
   SELECT 
         ds.ds_id AS datasetId 
       , CASE
           WHEN dse.domain = '/' THEN ''
           ELSE dse.domain
         END || '/' || dse.dataset_name 
           AS datasetName 
       , 'Exclude' AS includeExclude 
       , dse.value AS target 
       , dse.plugin_name AS description 
    FROM v_ds_excludes dse 
    JOIN v_datasets ds 
       ON ds.domain = dse.domain 
        AND ds.name = dse.dataset_name ";

        #endregion

        #region Constructors

        /// <summary>
        /// Private so that instances are made through GetInstance, which checks the connection
        /// properties and turns construction failures into a null result.
        /// </summary>
        private PolicyDataSource(AvamarProperties properties)
            : base(properties)
        {
        }

        #endregion

        /// <summary>
        /// Runs PolicyInfoSql and builds one AvamarPolicyInfo per distinct policy path, keyed by
        /// that path after single quotes are stripped. The returned dictionary is the input the
        /// other Get methods need; they add client, schedule, retention and dataset ids to its
        /// values. An empty result set yields an empty dictionary, never null.
        /// </summary>
        public IDictionary<string, AvamarPolicyInfo> GetPolicyInfos()
        {
            Logger.LogInfo("Getting policy infos");
            IDictionary<string, AvamarPolicyInfo> policies = new Dictionary<string, AvamarPolicyInfo>();
            DataSet ds = GetResult(PolicyInfoSql, "PolicyInfosTag", "PolicyCapture");
            if(ds.Tables != null && ds.Tables.Count > 0)
            {
                if(ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
                {
                    foreach(DataRow row in ds.Tables[0].Rows)
                    {
                        // The key is the stripped path; the other Get methods strip their
                        // policyName column the same way, so their lookups match these keys.
                        string policyId = AvamarUtility.StripSingleQuote(row["policyName"].ToString());

                        string policyName = policyId;
                        // Only the display name goes through GetUniquePolicyName; the id keeps the
                        // stripped path, so PolicyID and PolicyName can differ and all lookups
                        // must use the id.
                        policyName = AvamarUtility.GetUniquePolicyName(policyName);

                        string description = row["description"].ToString();
                        string policyType = row["policyType"].ToString();
                        string enabled = row["enabled"].ToString();

                        description = AvamarUtility.StripSingleQuote(description);

                        // A null database value arrives as an empty string through ToString, so
                        // rows with a null path end up in the else branch.
                        if(!string.IsNullOrEmpty(policyId))
                        {
                            // The first row for a path wins; later rows with the same path are
                            // logged and dropped.
                            if(!policies.ContainsKey(policyId))
                            {
                                bool enabledBool;
                                // An empty or unparsable enabled value is logged and treated as
                                // enabled, so a bad value never drops the policy.
                                if(string.IsNullOrEmpty(enabled) || !bool.TryParse(enabled, out enabledBool))
                                {
                                    Logger.LogDomError("Invalid policy enabled value({0}) for policy id:{1}, name:{2}, description:{3}", enabled, policyId, policyName, description);
                                    enabledBool = true;
                                }
                                PolicyInfo policyInfo = new PolicyInfo()
                                {
                                    Enabled = enabledBool,
                                    PolicyID = policyId,
                                    PolicyType = policyType,
                                    PolicyName = policyName,
                                    PolicyDescription = description
                                };
                                AvamarPolicyInfo avamarPolicyInfo = new AvamarPolicyInfo()
                                {
                                    PolicyInfo = policyInfo,
                                };
                                policies.Add(policyId, avamarPolicyInfo);
                            }
                            else
                            {
                                Logger.LogWarn("Found duplicate policy id:{0}", policyId);
                            }
                        }
                        else
                        {
                            Logger.LogWarn("Empty policy id or duplicate policy id");
                        }
                    }
                }
                else
                {
                    Logger.LogInfo("No policy info row found");
                }
            }
            else
            {
                Logger.LogInfo("No policy info found");
            }
            return policies;
        }

        /// <summary>
        /// Runs the client query and returns one AvamarPolicyClient per client name, keyed by the
        /// lowercased name, while adding the name to every matching policy's client list. A client
        /// that belongs to several policies is stored once but added to each of those policies.
        /// Returns an empty dictionary when policies is null or no rows come back.
        /// </summary>
        public IDictionary<string, AvamarPolicyClient> GetClients(IDictionary<string, AvamarPolicyInfo> policies)
        {
            Logger.LogInfo("Getting policy clients");
            IDictionary<string, AvamarPolicyClient> clients = new Dictionary<string, AvamarPolicyClient>();

            // Without the policy dictionary no client row can be matched, so the query is not run
            // at all.
            if(policies == null)
            {
                Logger.LogWarn("Null policy info. Skipping policy clients collection");
                return clients;
            }

            Logger.LogInfo("Getting policy clients from data source");
            // The query text is built at this point by the PolicyClientSql getter, so the current
            // UseDisplayClientName setting applies.
            DataSet ds = GetResult(PolicyClientSql, "PolicyClientsTag", "PolicyCapture");
            if(ds.Tables != null && ds.Tables.Count > 0)
            {
                if(ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
                {
                    foreach(DataRow row in ds.Tables[0].Rows)
                    {
                        string policyId = AvamarUtility.StripSingleQuote(row["policyName"].ToString());

                        string clientId = row["clientId"].ToString();
                        string clientName = row["clientName"].ToString();
                        string description = row["description"].ToString();
                        string domain = row["domain"].ToString();
                        string clientAddr = row["client_addr"].ToString();
                        string osType = row["os_type"].ToString();
                        string agentVersion = row["agent_version"].ToString();
                        string contactName = row["contact_name"].ToString();
                        string contactPhone = row["contact_phone"].ToString();
                        string contactEmail = row["contact_email"].ToString();
                        string contactLocation = row["contact_location"].ToString();
                        string contactNotes = row["contact_notes"].ToString();
                        string clientType = row["client_type"].ToString();

                        clientName = AvamarUtility.StripSingleQuote(clientName);
                        description = AvamarUtility.StripSingleQuote(description);
                        domain = AvamarUtility.StripSingleQuote(domain);
                        clientAddr = AvamarUtility.StripSingleQuote(clientAddr);
                        osType = AvamarUtility.StripSingleQuote(osType);
                        clientType = AvamarUtility.StripSingleQuote(clientType);
                        agentVersion = AvamarUtility.StripSingleQuote(agentVersion);
                        // When the agent version reads as unknown, ignoring case, the client type
                        // text is used instead, so ClientVersion and AgentVersion carry the type
                        // rather than the placeholder.
                        if(agentVersion.Equals(AvamarConstants.UNKNOWN, StringComparison.InvariantCultureIgnoreCase))
                            agentVersion = clientType;

                        contactName = AvamarUtility.StripSingleQuote(contactName);
                        contactPhone = AvamarUtility.StripSingleQuote(contactPhone);
                        contactEmail = AvamarUtility.StripSingleQuote(contactEmail);
                        contactLocation = AvamarUtility.StripSingleQuote(contactLocation);
                        contactNotes = AvamarUtility.StripSingleQuote(contactNotes);

                        // Lowercasing merges names that differ only in case: 'Host1' and 'host1'
                        // share the key 'host1', and only the first row seen builds the stored
                        // client.
                        string key = clientName.ToLower(); //Don't use clientId as it change from policy to policy

                        // The canonical type is derived from the stripped client type, so quotes
                        // in the database value do not affect the mapping.
                        string canonicalClientType = ClientTypeMap.GetClientCanonicalType(clientType);

                        if(!string.IsNullOrEmpty(policyId))
                        {
                            // Policy ids missing from the dictionary, such as paths that appeared
                            // empty or were dropped in GetPolicyInfos, are logged and skipped.
                            if(policies.ContainsKey(policyId))
                            {
                                AvamarPolicyInfo avamarPolicyInfo = policies[policyId];
                                if(avamarPolicyInfo != null)
                                {
                                    if(!string.IsNullOrEmpty(key))
                                    {
                                        // The first row per key builds the client; because the
                                        // query sorts by clientName and then by the newest
                                        // backed_up_ts, that is the latest-backed-up row among
                                        // rows with exactly the same name.
                                        if(!clients.ContainsKey(key))
                                        {
                                            Logger.LogInfo(string.Format("Adding policy client with name:{0}, key:{1}", clientName, key));

                                            AvamarPolicyClient avamarPolicyClient = new AvamarPolicyClient()
                                            {
                                                Client = new Selrifen.ManagedAPI.Client()
                                                {
                                                    ClientName = clientName,
                                                    ClientDescription = description,
                                                    ClientOs = osType,
                                                    ClientVersion = agentVersion,
                                                    Contact = contactName,
                                                    ProprietaryClientType = clientType,
                                                    CanonicalClientType = canonicalClientType
                                                },
                                                Domain = domain,
                                                ClientAddress = clientAddr,
                                                OSType = osType,
                                                AgentVersion = agentVersion,
                                                ContactName = contactName,
                                                ContactPhone = contactPhone,
                                                ContactEmail = contactEmail,
                                                ContactLocation = contactLocation,
                                                ContactNotes = contactNotes,
                                            };
                                            clients.Add(key, avamarPolicyClient);
                                        }
                                        else if(avamarPolicyInfo.ClientExisted(clientName))
                                        {
                                            // Reached only for a key already stored and a name
                                            // already listed on this same policy, meaning the
                                            // policy has the client twice; the warning is logged
                                            // and the name is still added again below.
                                            Logger.LogWarn("Found duplicate client name:{0} for policy id:'{1}' with client id:{2}", clientName, policyId, clientId);
                                        }

                                        // Runs for both new and already stored clients, so each
                                        // policy collects every client name it appears with,
                                        // including repeats.
                                        avamarPolicyInfo.AddClient(clientName);
                                        Logger.LogInfo(string.Format("Added client to policy info with name:{0}", clientName));
                                    }
                                    else
                                    {
                                        Logger.LogWarn("Found empty client name with id:{0}", clientId);
                                    }
                                }
                                else
                                {
                                    Logger.LogWarn("Null AvamarPolicyInfo policy id:{0} for client id:{1}, name:{2}", policyId, clientId, clientName);
                                }
                            }
                            else
                            {
                                Logger.LogWarn("Unknown / missing policy id:{0} for client id:{1}, name:{2}", policyId, clientId, clientName);
                            }
                        }
                        else
                        {
                            Logger.LogWarn("Empty policy id for client id:{0}, name:{1}", clientId, clientName);
                        }
                    }
                }
                else
                {
                    Logger.LogInfo("No policy client row found");
                }
            }
            else
            {
                Logger.LogInfo("No policy client found");
            }
            return clients;
        }

        /// <summary>
        /// Gathers start rules for each schedule from PolicyScheduleRecurrenceSql, keyed by
        /// scheduleId. The first row for a schedule creates an AvamarPolicyScheduleOption through
        /// GetInstance using that row's schedule type; later rows for the same id add more start
        /// rules to that object. Called by GetSchedules before it reads schedules, so options are
        /// ready when each schedule is first seen.
        /// </summary>
        private IDictionary<string, AvamarPolicyScheduleOption> GetScheduleOptions()
        {
            Logger.LogInfo("Getting policy schedule options from data source");
            IDictionary<string, AvamarPolicyScheduleOption> scheduleOptions = new Dictionary<string, AvamarPolicyScheduleOption>();
            DataSet ds = GetResult(PolicyScheduleRecurrenceSql, "ScheduleOptionsTag", "PolicyCapture");
            if(ds.Tables != null && ds.Tables.Count > 0)
            {
                if(ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
                {
                    foreach(DataRow row in ds.Tables[0].Rows)
                    {
                        string scheduleId = row["scheduleId"].ToString();
                        string scheduleType = row["scheduleType"].ToString();
                        string modifier = row["modifier"].ToString();
                        string startOn = row["startOn"].ToString();
                        if(!string.IsNullOrEmpty(scheduleId))
                        {
                            scheduleType = AvamarUtility.StripSingleQuote(scheduleType);
                            modifier = AvamarUtility.StripSingleQuote(modifier);
                            // Trimming removes surrounding whitespace from the stored recurrence
                            // value before it reaches AddStartSchedule.
                            startOn = AvamarUtility.StripSingleQuote(startOn).Trim();
                            // Later rows for a known schedule are added without checking the
                            // result of AddStartSchedule.
                            if(scheduleOptions.ContainsKey(scheduleId))
                            {
                                scheduleOptions[scheduleId].AddStartSchedule(modifier, startOn);
                            }
                            else
                            {
                                // The schedule type of the first row fixes the option's type;
                                // later rows for the same id are assumed to share it, since the
                                // inner query takes recur_interval from the same schedule.
                                AvamarPolicyScheduleOption scheduleOption = AvamarPolicyScheduleOption.GetInstance(scheduleType);
                                // The option is stored only when its first start rule is accepted;
                                // if it is rejected, nothing is kept, and the next row for the
                                // same id starts over with a fresh instance.
                                if(scheduleOption.AddStartSchedule(modifier, startOn))
                                {
                                    scheduleOptions.Add(scheduleId, scheduleOption);
                                }
                                else
                                {
                                    Logger.LogError("Failed to add schedule option for schedule:{0}, modifier:{1}, startOn:{2}",
                                        scheduleId, modifier, startOn);
                                }
                            }
                        }
                        else
                        {
                            Logger.LogWarn("Found empty schedule id");
                        }
                    }
                }
                else
                {
                    Logger.LogInfo("No policy schedule option row found");
                }
            }
            else
            {
                Logger.LogInfo("No policy schedule option found");
            }
            return scheduleOptions;
        }

        private AvamarScheduleType GetAvamarScheduleType(string scheduleTypeString)
        {
            AvamarScheduleType scheduleType = AvamarScheduleType.Undefined;

            return scheduleType;
        }

        /// <summary>
        /// Appends up to three name/value options for one schedule to the shared list and returns
        /// true once anything was added. "Start On" is always added when both list and option are
        /// non-null; "Start Time" is added only for Weekly or Monthly schedules and "Duration" for
        /// Daily, Weekly or Monthly, each only when its text parses as a DateTime. A null option,
        /// which GetSchedules passes when no recurrence rows exist, adds nothing and returns false.
        /// </summary>
        private bool AddPolicyScheduleOption(List<PolicyScheduleOptions> scheduleOptionList, string scheduleId, AvamarPolicyScheduleOption scheduleOption, string startTime, string duration)
        {
            bool ret = false;
            if(scheduleOptionList != null && scheduleOption != null)
            {
                // Once this option is in the list the result is true even if the time or duration
                // below fail to parse.
                scheduleOptionList.Add(new PolicyScheduleOptions() { ScheduleID = scheduleId, OptionName = "Start On", OptionValue = scheduleOption.GetStartOn() });
                ret = true;
                DateTime value;
                TimeSpan diff; 
                // Other schedule types get no start time option, and only Daily joins these two in
                // getting a duration.
                if(scheduleOption.ScheduleType == AvamarScheduleType.Weekly || scheduleOption.ScheduleType == AvamarScheduleType.Monthly)
                {
                    if(!DateTime.TryParse(startTime, out value))
                    {
                        Logger.LogError(string.Format("Invalid start time:'{0}'", startTime));
                    }
                    else
                    {
                        // The time is stored as the distance from Epoch, formatted by
                        // TimeSpan.ToString: a parsed value one day, 3 hours and 30 minutes after
                        // Epoch gives "1.03:30:00", and a value on the Epoch day itself at 21:00
                        // gives "21:00:00".
                        diff = value - Epoch;
                        scheduleOptionList.Add(new PolicyScheduleOptions() { ScheduleID = scheduleId, OptionName = "Start Time", OptionValue = diff.ToString() });
                        ret = true;
                    }
                }
                // Daily schedules reach this check without a start time option, so they carry only
                // Start On and Duration.
                if(scheduleOption.ScheduleType == AvamarScheduleType.Daily || scheduleOption.ScheduleType == AvamarScheduleType.Weekly || scheduleOption.ScheduleType == AvamarScheduleType.Monthly)
                {
                    if(!DateTime.TryParse(duration, out value))
                    {
                        Logger.LogError(string.Format("Invalid duration:'{0}'", duration));
                    }
                    else
                    {
                        // Same conversion as the start time: the duration was rendered by the
                        // query as date-time text, and its distance from Epoch becomes the option
                        // value in TimeSpan form.
                        diff = value - Epoch;
                        scheduleOptionList.Add(new PolicyScheduleOptions() { ScheduleID = scheduleId, OptionName = "Duration", OptionValue = diff.ToString() });
                        ret = true;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds one PolicySchedule per schedule id and fills scheduleOptionList with the options
        /// of each newly seen schedule. A schedule used by several policies is stored once, with
        /// the PolicyID of the first row, but its id is added to every matching policy.
        /// scheduleOptionList is always assigned, even when policies is null and an empty
        /// dictionary is returned.
        /// </summary>
        public IDictionary<string, PolicySchedule> GetSchedules(IDictionary<string, AvamarPolicyInfo> policies, out List<PolicyScheduleOptions> scheduleOptionList)
        {
            Logger.LogInfo("Getting policy schedules");
            IDictionary<string, PolicySchedule> schedules = new Dictionary<string, PolicySchedule>();
            scheduleOptionList = new List<PolicyScheduleOptions>();

            if(policies == null)
            {
                Logger.LogWarn("Null policy info. Skipping policy schedule collection");
                return schedules;
            }

            // Loaded before the schedule rows are read so each new schedule can be paired with its
            // recurrence options in one pass.
            IDictionary<string, AvamarPolicyScheduleOption> scheduleOptions = GetScheduleOptions();

            Logger.LogInfo("Getting policy schedule from data source");
            DataSet ds = GetResult(PolicyScheduleSql, "SchedulesTag", "PolicyCapture");
            if(ds.Tables != null && ds.Tables.Count > 0)
            {
                if(ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
                {
                    foreach(DataRow row in ds.Tables[0].Rows)
                    {
                        string policyId = AvamarUtility.StripSingleQuote(row["policyName"].ToString());

                        string scheduleId = row["scheduleId"].ToString();
                        // Both values come from the scheduleId column, so the schedule name
                        // carries the same domain-qualified path as the id.
                        string scheduleName = row["scheduleId"].ToString();
                        string description = row["description"].ToString();
                        // Always 'Full', because the query selects that literal for every row.
                        string canonicalLevel = row["level"].ToString();
                        string scheduleType = row["scheduleType"].ToString();
                        string startTime = row["startTime"].ToString();
                        string duration = row["duration"].ToString();

                        if(!string.IsNullOrEmpty(policyId))
                        {
                            scheduleId = AvamarUtility.StripSingleQuote(scheduleId);
                            scheduleName = AvamarUtility.StripSingleQuote(scheduleName);
                            description = AvamarUtility.StripSingleQuote(description);
                            scheduleType = AvamarUtility.StripSingleQuote(scheduleType);
                            startTime = AvamarUtility.StripSingleQuote(startTime);
                            duration = AvamarUtility.StripSingleQuote(duration);

                            if(policies.ContainsKey(policyId))
                            {
                                AvamarPolicyInfo avamarPolicyInfo = policies[policyId];
                                if(avamarPolicyInfo != null)
                                {
                                    if(!string.IsNullOrEmpty(scheduleId))
                                    {
                                        // Options are produced only for the first row per schedule
                                        // id, so a shared schedule's options appear once in the
                                        // list.
                                        if(!schedules.ContainsKey(scheduleId))
                                        {
                                            schedules.Add(scheduleId, new PolicySchedule()
                                            {
                                                PolicyID = policyId,
                                                ScheduleID = scheduleId,
                                                ScheduleName = scheduleName,
                                                Description = description,
                                                CanonicalLevel = canonicalLevel,
                                                ScheduleType = scheduleType,
                                                EffectiveDate = null,
                                                NumCopies = null,
                                                ScheduleEnabled = true,
                                            });

                                            // GetScheduleOptions always returns a dictionary, so
                                            // this check passes; a schedule with no recurrence
                                            // rows gets a null option, and AddPolicyScheduleOption
                                            // adds nothing for it.
                                            if(scheduleOptions != null)
                                            {
                                                AvamarPolicyScheduleOption scheduleOption = null;
                                                if(scheduleOptions.ContainsKey(scheduleId))
                                                {
                                                    scheduleOption = scheduleOptions[scheduleId];
                                                }
                                                // The boolean result is not used; parse problems are
                                                // already logged inside the call.
                                                AddPolicyScheduleOption(scheduleOptionList, scheduleId, scheduleOption, startTime, duration);
                                            }
                                        }
                                        else
                                        {
                                            Logger.LogWarn("Found duplicate schedule id:{0}, name:{1}", scheduleId, scheduleName);
                                        }

                                        // Runs for new and already stored ids alike, so every
                                        // policy row records its schedule link.
                                        avamarPolicyInfo.AddSchedule(scheduleId);
                                    }
                                    else
                                    {
                                        Logger.LogWarn("Empty schedule id for name:{0}", scheduleName);
                                    }
                                }
                                else
                                {
                                    Logger.LogWarn("Null AvamarPolicyInfo policy id:{0} for schedule id:{1}, name:{2}", policyId, scheduleId, scheduleName);
                                }
                            }
                            else
                            {
                                Logger.LogWarn("Unknown / missing policy id:{0} for schedule id:{1}, name:{2}", policyId, scheduleId, scheduleName);
                            }
                        }
                        else
                        {
                            Logger.LogWarn("Found empty policy id for schedule id:{0}, name:{1}", scheduleId, scheduleName );
                        }
                    }
                }
                else
                {
                    Logger.LogInfo("No policy schedule row found");
                }
            }
            else
            {
                Logger.LogInfo("No policy schedule found");
            }
            return schedules;
        }

        /// <summary>
        /// Builds one AvamarPolicyRetention per retention id, with option lines chosen by the
        /// numeric policy type, and adds the id to each matching policy. A retention shared by
        /// several policies is built from the first row only, but linked to all of them. Returns an
        /// empty dictionary when policies is null or no rows come back.
        /// </summary>
        public IDictionary<string, AvamarPolicyRetention> GetRetentions(IDictionary<string, AvamarPolicyInfo> policies)
        {
            Logger.LogInfo("Getting policy retentions");
            IDictionary<string, AvamarPolicyRetention> retentions = new Dictionary<string, AvamarPolicyRetention>();

            if(policies == null)
            {
                Logger.LogWarn("Null policy info. Skipping policy retention collection");
                return retentions;
            }

            Logger.LogInfo("Getting policy retention from data source");
            DataSet ds = GetResult(PolicyRetentionSql, "RetentionsTag", "PolicyCapture");
            if(ds.Tables != null && ds.Tables.Count > 0)
            {
                if(ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
                {
                    foreach(DataRow row in ds.Tables[0].Rows)
                    {
                        string policyId = AvamarUtility.StripSingleQuote(row["policyName"].ToString());

                        string retentionId = row["retentionId"].ToString();
                        string name = row["name"].ToString();
                        string policyType = row["policyType"].ToString();
                        string duration = row["duration"].ToString();
                        string expirationDateMSec = row["expirationDateMSec"].ToString();
                        string unit = row["unit"].ToString();
                        string repDayCount = row["repDayCount"].ToString();
                        string repWeekCount = row["repWeekCount"].ToString();
                        string repMonthCount = row["repMonthCount"].ToString();
                        string repYearCount = row["repYearCount"].ToString();

                        if(!string.IsNullOrEmpty(policyId))
                        {
                            if(policies.ContainsKey(policyId))
                            {
                                AvamarPolicyInfo avamarPolicyInfo = policies[policyId];
                                if(avamarPolicyInfo != null)
                                {
                                    int policyTypeInt;
                                    // An empty or non-integer type is logged and replaced by 1,
                                    // which no case below handles, so such rows fall to the
                                    // default branch and use duration and unit.
                                    if(string.IsNullOrEmpty(policyType) || !int.TryParse(policyType, out policyTypeInt))
                                    {
                                        Logger.LogDomError("Invalid retention type value({0}) for policy id:{1}, id:{2}, name:{3}", policyType, policyId, retentionId, name);
                                        policyTypeInt = 1;
                                    }

                                    name = AvamarUtility.StripSingleQuote(name);
                                    // Lowercased so the unit reads naturally after the number:
                                    // 'MONTHS' becomes 'months', giving values such as "30
                                    // months"; an unmapped unit shows as 'unknown'.
                                    unit = AvamarUtility.StripSingleQuote(unit).ToLower();

                                    if(!string.IsNullOrEmpty(retentionId))
                                    {
                                        // Options are built only for the first row per retention
                                        // id; repeated rows only add the link to their policy
                                        // below.
                                        if(!retentions.ContainsKey(retentionId))
                                        {
                                            AvamarPolicyRetention avamarPolicyRetention = new AvamarPolicyRetention()
                                            {
                                                PolicyId = policyId,
                                                RetentionId = retentionId
                                            };

                                            int durationInt;
                                            // Type 0 yields up to five lines from the per-period
                                            // counts and the base duration, type 2 a single end
                                            // date, type 3 a single no-expiration marker, and
                                            // every other value one period line; each unparsable
                                            // count is logged and its line skipped.
                                            switch(policyTypeInt)
                                            {
                                                // Each period count maps to its own line with a
                                                // fixed unit word: a daily count of 7 gives "7 days"
                                                // and a weekly count of 4 gives "4 weeks",
                                                // independent of the unit column.
                                                case 0: //Grooming Policy: replicate
                                                    if(string.IsNullOrEmpty(repDayCount) || !int.TryParse(repDayCount, out durationInt))
                                                    {
                                                        Logger.LogDomError("Invalid replicate day count ({0}) for policy id:{1}, id:{2}, name:{3}", repDayCount, policyId, retentionId, name);
                                                    }
                                                    else
                                                    {
                                                        avamarPolicyRetention.AddRetention(new PolicyInfoOptions()
                                                        {
                                                            OptionName = "Daily backups will expire in",
                                                            OptionValue = string.Format("{0} days", durationInt.ToString()),
                                                        });
                                                    }
                                                    if(string.IsNullOrEmpty(repWeekCount) || !int.TryParse(repWeekCount, out durationInt))
                                                    {
                                                        Logger.LogDomError("Invalid replicate day count ({0}) for policy id:{1}, id:{2}, name:{3}", repWeekCount, policyId, retentionId, name);
                                                    }
                                                    else
                                                    {
                                                        avamarPolicyRetention.AddRetention(new PolicyInfoOptions()
                                                        {
                                                            OptionName = "Weekly backups will expire in",
                                                            OptionValue = string.Format("{0} weeks", durationInt.ToString()),
                                                        });
                                                    }
                                                    if(string.IsNullOrEmpty(repMonthCount) || !int.TryParse(repMonthCount, out durationInt))
                                                    {
                                                        Logger.LogDomError("Invalid replicate day count ({0}) for policy id:{1}, id:{2}, name:{3}", repMonthCount, policyId, retentionId, name);
                                                    }
                                                    else
                                                    {
                                                        avamarPolicyRetention.AddRetention(new PolicyInfoOptions()
                                                        {
                                                            OptionName = "Monthly backups will expire in",
                                                            OptionValue = string.Format("{0} months", durationInt.ToString()),
                                                        });
                                                    }
                                                    if(string.IsNullOrEmpty(repYearCount) || !int.TryParse(repYearCount, out durationInt))
                                                    {
                                                        Logger.LogDomError("Invalid replicate day count ({0}) for policy id:{1}, id:{2}, name:{3}", repYearCount, policyId, retentionId, name);
                                                    }
                                                    else
                                                    {
                                                        avamarPolicyRetention.AddRetention(new PolicyInfoOptions()
                                                        {
                                                            OptionName = "Yearly backups will expire in",
                                                            OptionValue = string.Format("{0} years", durationInt.ToString()),
                                                        });
                                                    }

                                                    // The base duration is the only value on this branch
                                                    // that uses the unit column, for backups without a
                                                    // period tag.
                                                    if(string.IsNullOrEmpty(duration) || !int.TryParse(duration, out durationInt))
                                                    {
                                                        Logger.LogDomError("Invalid duration value({0}) for policy id:{1}, id:{2}, name:{3}", duration, policyId, retentionId, name);
                                                    }
                                                    else
                                                    {
                                                        avamarPolicyRetention.AddRetention(new PolicyInfoOptions()
                                                        {
                                                            OptionName = "Not tagged backups will expire in",
                                                            OptionValue = string.Format("{0} {1}", durationInt.ToString(), unit),
                                                        });
                                                    }
                                                    break;
                                                // expiration_date holds milliseconds since Epoch and
                                                // is converted to a calendar date.
                                                case 2: //Expiration retention
                                                    double expirationDateMSecDouble;
                                                    if(string.IsNullOrEmpty(expirationDateMSec) || !double.TryParse(expirationDateMSec, out expirationDateMSecDouble))
                                                    {
                                                        Logger.LogDomError("Invalid duration value({0}) for policy id:{1}, id:{2}, name:{3}", expirationDateMSec, policyId, retentionId, name);
                                                    }
                                                    else
                                                    {
                                                        // Dividing by 1000 turns milliseconds into seconds:
                                                        // 86,400,000 becomes 86,400 seconds, one day after
                                                        // Epoch, printed with the yyyy-MM-dd pattern so only
                                                        // the date is kept.
                                                        DateTime expirationDate = Epoch.AddSeconds(expirationDateMSecDouble / 1000.0);
                                                        avamarPolicyRetention.AddRetention(new PolicyInfoOptions()
                                                        {
                                                            OptionName = "Retention end date",
                                                            OptionValue = expirationDate.ToString("yyyy-MM-dd"),
                                                        });
                                                    }
                                                    break;
                                                // Carries no value; the option name alone states
                                                // that the retention never expires.
                                                case 3: //No Expiration retention
                                                    avamarPolicyRetention.AddRetention(new PolicyInfoOptions()
                                                    {
                                                        OptionName = "No expiration on retention",
                                                        OptionValue = string.Empty,
                                                    });
                                                    break;

                                                // Shared by the fallback type 1 and any other type;
                                                // duration and unit give one line such as "14 days".
                                                default: // Other retentions
                                                    if(string.IsNullOrEmpty(duration) || !int.TryParse(duration, out durationInt))
                                                    {
                                                        Logger.LogDomError("Invalid duration value({0}) for policy id:{1}, id:{2}, name:{3}", duration, policyId, retentionId, name);
                                                    }
                                                    else
                                                    {
                                                        avamarPolicyRetention.AddRetention(new PolicyInfoOptions()
                                                        {
                                                            OptionName = "Retention period",
                                                            OptionValue = string.Format("{0} {1}", durationInt.ToString(), unit),
                                                        });
                                                    }
                                                    break;
                                            }
                                            retentions.Add(retentionId, avamarPolicyRetention);
                                        }
                                        else
                                        {
                                            Logger.LogWarn("Found duplicate retention id:{0}, name:{1}", retentionId, name);
                                        }
                                        // Runs for new and already stored retention ids alike, so
                                        // each policy row records its link.
                                        avamarPolicyInfo.AddRetention(retentionId);
                                    }
                                    else
                                    {
                                        Logger.LogWarn("Empty retention id, name:{0}", name);
                                    }
                                }
                                else
                                {
                                    Logger.LogWarn("Null AvamarPolicyInfo policy id:{0} for retention id:{1}, name:{2}", policyId, retentionId, name);
                                }
                            }
                            else
                            {
                                Logger.LogWarn("Unknown / missing policy id:{0}", policyId);
                            }
                        }
                        else
                        {
                            Logger.LogWarn("Found empty policy id for retention id:{0}, name:{1}", retentionId, name);
                        }
                    }
                }
                else
                {
                    Logger.LogInfo("No policy retention row found");
                }
            }
            else
            {
                Logger.LogInfo("No policy retention found");
            }
            return retentions;
        }

        /// <summary>
        /// Runs three queries in order against one dictionary keyed by dataset id. The first
        /// creates a dataset for each group's dataset and links it to the policy; the second adds
        /// plain targets; the third adds numbered include and exclude options. Targets and rules
        /// for datasets not created in the first step are logged and skipped, so the order of the
        /// steps matters. Returns an empty dictionary when policies is null.
        /// </summary>
        public IDictionary<string, AvamarPolicyDataset> GetDatasets(IDictionary<string, AvamarPolicyInfo> policies)
        {
            Logger.LogInfo("Getting policy dataset");
            IDictionary<string, AvamarPolicyDataset> datasets = new Dictionary<string, AvamarPolicyDataset>();

            if(policies == null)
            {
                Logger.LogWarn("Null policy info. Skipping policy dataset collection");
                return datasets;
            }

            Logger.LogInfo("Getting policy dataset from data source");
            // The same variable is reused for all three result sets; each assignment replaces the
            // earlier one.
            DataSet dsDataset = GetResult(PolicyDatasetSql, "DatasetsTag", "PolicyCapture");
            if(dsDataset.Tables != null && dsDataset.Tables.Count > 0)
            {
                if(dsDataset.Tables[0].Rows != null && dsDataset.Tables[0].Rows.Count > 0)
                {
                    foreach(DataRow row in dsDataset.Tables[0].Rows)
                    {
                        string policyId = AvamarUtility.StripSingleQuote(row["policyName"].ToString());

                        string datasetId = row["datasetId"].ToString();
                        string datasetName = row["datasetName"].ToString();

                        datasetName = AvamarUtility.StripSingleQuote(datasetName);

                        if(!string.IsNullOrEmpty(policyId))
                        {
                            if(policies.ContainsKey(policyId))
                            {
                                AvamarPolicyInfo avamarPolicyInfo = policies[policyId];
                                if(avamarPolicyInfo != null)
                                {
                                    if(!string.IsNullOrEmpty(datasetId))
                                    {
                                        // A dataset used by several policies is created once with
                                        // the first policy's id, holding its name as the first
                                        // info option.
                                        if(!datasets.ContainsKey(datasetId))
                                        {
                                            AvamarPolicyDataset avamarPolicyDataSet = new AvamarPolicyDataset()
                                            {
                                                PolicyId = policyId,
                                                DatasetId = datasetId,
                                                DatasetName = datasetName,
                                            };
                                            avamarPolicyDataSet.AddInfoOption(new PolicyInfoOptions()
                                            {
                                                OptionName = "Dataset name",
                                                OptionValue = datasetName,
                                            });
                                            datasets.Add(datasetId, avamarPolicyDataSet);
                                        }
                                        else
                                        {
                                            Logger.LogWarn("Found duplicate dataset id:{0}, name:{1}", datasetId, datasetName);
                                        }
                                        // Runs for new and already stored dataset ids, so every
                                        // policy row records its dataset link.
                                        avamarPolicyInfo.AddDataSet(datasetId);
                                    }
                                    else
                                    {
                                        Logger.LogWarn("Empty dataset id for name:{0}", datasetName);
                                    }
                                }
                                else
                                {
                                    Logger.LogWarn("Null AvamarPolicyInfo policy id:{0} for dataset id:{1}, name:{2}", policyId, datasetId, datasetName);
                                }
                            }
                            else
                            {
                                Logger.LogWarn("Unknown / missing policy id:{0} for dataset id:{1}, name:{2}", policyId, datasetId, datasetName);
                            }
                        }
                        else
                        {
                            Logger.LogWarn("Empty policy id for dataset id:{0}, name:{1}", datasetId, datasetName);
                        }
                    }
                }
                else
                {
                    Logger.LogInfo("No policy dataset row found");
                }
            }
            else
            {
                Logger.LogInfo("No policy dataset found");
            }

            Logger.LogInfo("Getting policy dataset target from data source");
            // Only datasets found in the first step receive targets, so targets of datasets that
            // no group uses are reported as unknown.
            dsDataset = GetResult(PolicyDatasetTargetSql, "DatasetsTag", "PolicyCapture");
            if(dsDataset.Tables != null && dsDataset.Tables.Count > 0)
            {
                if(dsDataset.Tables[0].Rows != null && dsDataset.Tables[0].Rows.Count > 0)
                {
                    foreach(DataRow row in dsDataset.Tables[0].Rows)
                    {
                        string datasetId = row["datasetId"].ToString();
                        string datasetName = row["datasetName"].ToString();
                        string target = row["target"].ToString();

                        target = AvamarUtility.StripSingleQuote(target);

                        // Each row adds one PolicyTarget; the same target text listed twice for a
                        // dataset is added twice.
                        if(!string.IsNullOrEmpty(datasetId))
                        {
                            if(datasets.ContainsKey(datasetId))
                            {
                                AvamarPolicyDataset avamarPolicyDataSet = datasets[datasetId];
                                if(avamarPolicyDataSet != null)
                                {
                                    avamarPolicyDataSet.AddTarget(new PolicyTarget()
                                    {
                                        TargetName = target,
                                    });
                                }
                                else
                                {
                                    Logger.LogWarn("Null AvamarPolicyDataset for dataset id:{0}, dataset name:{1}", datasetId, datasetName);
                                }
                            }
                            else
                            {
                                Logger.LogWarn("Unknown dataset id:{0}, dataset name:{1}", datasetId, datasetName);
                            }
                        }
                        else
                        {
                            Logger.LogWarn("Empty dataset id for dataset name:{0}", datasetName);
                        }
                    }
                }
                else
                {
                    Logger.LogInfo("No policy target row found");
                }
            }
            else
            {
                Logger.LogInfo("No policy target found");
            }

            Logger.LogInfo("Getting include and exclude targets from data source");
            // Unlike the two earlier steps, an empty result here writes no log line and leaves the
            // datasets unchanged.
            dsDataset = GetResult(PolicyTargetIncludeExcludeSql, "DatasetsTag", "PolicyCapture");
            if(dsDataset.Tables != null && dsDataset.Tables.Count > 0 &&
                dsDataset.Tables[0].Rows != null && dsDataset.Tables[0].Rows.Count > 0)
            {
                Logger.LogInfo("Found include and exclude targets");
                // One builder is reused for every row and cleared before each use, so no text
                // carries over from the previous rule.
                StringBuilder sb = new StringBuilder();
                foreach(DataRow row in dsDataset.Tables[0].Rows)
                {
                    string datasetId = row["datasetId"].ToString();
                    string includeExclude = row["includeExclude"].ToString();
                    string target = row["target"].ToString();
                    string description = row["description"].ToString();

                    target = AvamarUtility.StripSingleQuote(target);
                    description = AvamarUtility.StripSingleQuote(description);

                    if(!string.IsNullOrEmpty(datasetId))
                    {
                        if(datasets.ContainsKey(datasetId))
                        {
                            AvamarPolicyDataset avamarPolicyDataSet = datasets[datasetId];
                            if(avamarPolicyDataSet != null)
                            {
                                sb.Clear();
                                // Joins the rule and its plugin name: target '/tmp' with
                                // description 'fs' gives "/tmp (fs)".
                                sb.Append(string.Format("{0} ({1})", target, description));
                                // Text over 255 characters is logged in full and then cut to its
                                // first 255 characters.
                                if(sb.Length > 255)
                                {
                                    Logger.LogInfo("Dataset id:{0}, {1} exceed option name limit (255 chars) target:{2}", datasetId, includeExclude, sb.ToString());
                                    sb.Length = 255;
                                }
                                // The name is the Include or Exclude tag, an underscore, and the
                                // dataset's counter padded to three digits, so a counter of 7
                                // gives "Include_007". The same counter is used for both tags, so
                                // numbers run on across includes and excludes within one dataset.
                                avamarPolicyDataSet.AddInfoOption(new PolicyInfoOptions()
                                {
                                    OptionName = string.Format("{0}_{1}", includeExclude, avamarPolicyDataSet.NextIncludeExcludeCount.ToString("D3")),
                                    OptionValue = sb.ToString(),
                                });
                                // Advancing the counter after each added option keeps later option
                                // names for this dataset from repeating a number.
                                avamarPolicyDataSet.IncrementIncludeExcludeCount();
                            }
                            else
                            {
                                Logger.LogWarn("Null AvamarPolicyDataset for dataset id:{0} for {1} target:{2}", datasetId, includeExclude, string.Format("{0} ({1})", target, description));
                            }
                        }
                        else
                        {
                            Logger.LogWarn("Missing AvamarPolicyDataset for dataset id:{0} for {1} target:{2}", datasetId, includeExclude, string.Format("{0} ({1})", target, description));
                        }
                    }
                    else
                    {
                        Logger.LogWarn("Empty dataset id for {0} target:{1}", includeExclude, string.Format("{0} ({1})", target, description));
                    }
                }
            }
            return datasets;
        }

        /// <summary>
        /// Base for time conversions: AddPolicyScheduleOption subtracts it from parsed times and
        /// durations, and GetRetentions adds expiration seconds to it. It is the Unix epoch with an
        /// unspecified DateTime kind, so no time zone shift is applied in either direction.
        /// </summary>
        private static DateTime Epoch = new DateTime(1970, 1, 1);
        private static DateTime SelrifenDistanceFuture = new DateTime(2970, 1, 1);
    }
}
