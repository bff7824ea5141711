/*
 * Reads backup-policy data from the server's SQL database through the shared sql object and turns
 * it into schedules, copies, clients and targets. GetPolicySchedules parses each task's schedule
 * XML and yields schedules that each carry one copy, plus at most one extra conversion schedule
 * per enumeration; GetPolicyCopies flattens those copies. Client reading records each new client
 * name in the shared Clients dictionary. Target reading first fills the excludedTargets map, then
 * derives client and target names with SetClientAndTarget and drops or marks excluded targets.
 * Clients and targets link through IDs of the form PolicyID~ClientName, and every query runs
 * lazily, closing its reader only after the last row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Data;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Xml;
using Selrifen.ManagedAPI;

namespace BackupExec
{
    public partial class BackupExecPlugin : SelrifenPlugin, ITestConnection, IBackupCollector, IMediaActivityCollector, IMediaInventoryCollector, IPolicyCollector
    {
        private Dictionary<string, VMachine> VirtualClients = new Dictionary<string, VMachine>();
        private readonly int ActiveJobCode = 16;
        private Dictionary<string, BackupJob> BackupJobs = new Dictionary<string, BackupJob>();
        /// <summary>
        /// Keyed by client name; AddClients adds a name only when it is not already a key.
        /// </summary>
        private Dictionary<string, Client> Clients = new Dictionary<string, Client>();
        private Dictionary<string, ServerEvent> ServerEvents = new Dictionary<string, ServerEvent>();
        /// <summary>
        /// Maps element names to label prefixes; the last entry has an empty label.
        /// </summary>
        private Dictionary<string, string> p2vElements = new Dictionary<string, string>() {
                { "machine_name", "Source Physical machine name: " },
                { "p2v_conversion_type", "Conversion type: " },
                { "p2v_conversion_method", "Conversion method: " },
                { "p2v_vmc_virtual_machine_name","Destination virtual machine name: "},
                { "p2v_vmc_virtual_target_name","Target vCenter host name: "},
                { "p2v_vmc_data_center_name","Target datacenter name: "},
                { "p2v_vmc_data_store_name","Target datastore name: "},
                { "p2v_vmc_host_cluster_name","Target host name: "},
                { "p2v_vmc_data_folder_name","Data folder name: "},
                { "p2v_vmc_res_pool_name","Resource pool name: "},
                { "p2v_sc_src_processor_number","Source machine cpu count: "},
                { "p2v_sc_src_memory_size","Source machine memory size (MB): "},
                { "p2v_sc_tgt_processor_number","Target machine cpu count: "},
                { "p2v_sc_tgt_memory_size","Target machine memory size (MB): "},
                { "p2v_vmc_virtual_drivers_iso_path","Drivers path: "},
                { "p2v_dc_disk_name","Source disk name: "},
                { "p2v_dc_virtual_disk_name","Virtual disk name: "},
                { "p2v_dc_disk_size","Disk size: "},
                { "p2v_dc_disk_type", "Disk type: "},
                { "p2v_dc_virtual_disk_path","Virtual disk path: "},
                { "p2v_dc_disk_controller","Disk controller: "},
                { "p2v_used_resources_list","" }
        };
        /// <summary>
        /// Maps integer policy type codes to display names; a code not listed here is not a key.
        /// </summary>
        private Dictionary<int, string> PolicyTypes = new Dictionary<int, string>() { { 0, "Standard" }, { 1, "Ad Hoc" },
            { 2, "Rotation" }, {3, "DBA Initiated" }, {4, "Synthetic" } };

        /// <summary>
        /// Maps integer media set type codes to display names, from 0 to 7.
        /// </summary>
        private Dictionary<int, string> MediaSetTypes = new Dictionary<int, string>() { { 0, "User Default" }, { 1, "Scratch" },
            { 2, "Discarded" }, {3, "Cleaning" }, {4, "BackupExec" }, {5, "Archive" }, {6, "Foreign" }, {7, "User Defined" } };

        /// <summary>
        /// Yields one schedule per task definition row that has a schedule, and right after it may
        /// yield one extra conversion schedule. Because this is an iterator, the query runs only
        /// when enumeration starts, and each enumeration produces fresh GUIDs for copy IDs and for
        /// any conversion schedule ID.
        /// </summary>
        private IEnumerable<PolicySchedule> GetPolicySchedules()
        {
            // ISNULL takes the backup job's retention hours and falls back to the set-copy job's
            // value. The media set join matches either job kind's media set. Rows for the listed
            // policy IDs are left out.
            string SqlStatement = @"
                SELECT p.PolicyID, p.PolicyName, t.DefinitionName, s.ScheduleData, s.ScheduleID,
                   bjd.CommonJobFlags, bjd.BackupOptions3, ms.MediaSetName, 
                   ISNULL(bjd.DataRetentionHours, cjd.DataRetentionHours) AS DataRetentionHours
                FROM Policy p
                JOIN TaskDefinition t ON p.PolicyID = t.PolicyID AND 
                   p.PolicyID NOT IN ('08C66368-A2F4-4D37-8ED5-DC649AC23FF1', 
                      '0FF48BFF-F676-4354-B9AD-960050B37FFF', '3FF48BFF-F676-4354-B9AD-960050B37FFF',
                      '1FF48BFF-F676-4354-B9AD-960050B37FFF')
                LEFT JOIN Schedule s ON s.ScheduleID = t.ScheduleID
                LEFT JOIN BackupJobDefinition bjd ON t.JobDefinitionID = bjd.JobDefinitionID
                LEFT JOIN SetCopyJobDefinition cjd ON t.JobDefinitionID = cjd.JobDefinitionID
                LEFT JOIN MediaSet ms ON ms.MediaSetGuid = bjd.MediaSetID 
                  OR ms.MediaSetGuid = cjd.MediaSetID 
                 ";
            SqlCommand cmd = sql.CreateCommand();
            cmd.CommandText = SqlStatement;
            SqlDataReader reader = cmd.ExecuteReader();
            int definitionInd = reader.GetOrdinal("DefinitionName"),
                schDataInd = reader.GetOrdinal("ScheduleData"),
                schIdInd = reader.GetOrdinal("ScheduleId"),
                policyIdInd = reader.GetOrdinal("PolicyId"),
                opt3Ind = reader.GetOrdinal("BackupOptions3"),
                retentionInd = reader.GetOrdinal("DataRetentionHours"),
                mediaSetInd = reader.GetOrdinal("MediaSetName"),
                policyNameInd = reader.GetOrdinal("PolicyName");
            // Local to one enumeration, so at most one conversion schedule is yielded per pass,
            // attached to the first qualifying row.
            bool p2vScheduleAdded = false;

            while (reader.Read())
            {
                // Task definitions with no joined schedule are skipped entirely.
                if( !reader.IsDBNull(schIdInd) )
                {
                    PolicySchedule ps = new PolicySchedule();
                    ps.ScheduleID = reader.GetGuid(schIdInd).ToString();
                    ps.PolicyID = reader.GetGuid(policyIdInd).ToString();
                    ps.CanonicalLevel = (reader.IsDBNull(definitionInd)) ? "Unknown" : reader.GetString(definitionInd);
                    // Example: policy name "Weekly" and definition "Full" give "Weekly-Full"; with
                    // a null policy name the name is just "Full".
                    ps.ScheduleName = (reader.IsDBNull(policyNameInd)) ? ps.CanonicalLevel : String.Format("{0}-{1}",
                        reader.GetString(policyNameInd), ps.CanonicalLevel);

                    // A null ScheduleData becomes an empty string, which XElement.Parse rejects
                    // with an XmlException. The catch then skips the row, so only schedules with
                    // parseable XML are yielded.
                    string schedData = (reader.IsDBNull(schDataInd)) ? "" : reader.GetString(schDataInd);
                    try
                    {
                        XElement scheduleXml = XElement.Parse(schedData);
                        ps.ScheduleEnabled = true;
                        // Missing Description or ScheduleType nodes leave empty strings rather
                        // than nulls.
                        XElement xe = scheduleXml.XPathSelectElement("/ScheduleData/Description");
                        ps.Description = (xe == null) ? "" : xe.Value;
                        xe = scheduleXml.XPathSelectElement("/ScheduleData/ScheduleType");
                        ps.ScheduleType = (xe == null) ? "" : xe.Value;
                        DateTime startDT;
                        xe = scheduleXml.XPathSelectElement("/ScheduleData/StartDateTime");
                        // EffectiveDate is set only when the node exists and parses as a date;
                        // otherwise it keeps the PolicySchedule default.
                        if( xe != null && DateTime.TryParse(xe.Value, out startDT) )
                        {
                            ps.EffectiveDate = startDT;
                        }
                    }
                    catch (XmlException )
                    {
                        // Moves on to the next reader row without yielding anything for this one.
                        continue;
                    }

                    ps.NumCopies = 1;

                    // Each schedule gets exactly one copy, numbered 1, with a new random ID.
                    PolicyCopy pc = new PolicyCopy();
                    pc.CopyID = System.Guid.NewGuid().ToString();
                    pc.CopyNo = 1;
                    pc.Residence = (reader.IsDBNull(mediaSetInd)) ? "" : reader.GetString(mediaSetInd);
                    // Retention is expressed in hours, matching the DataRetentionHours column; a
                    // null value gives 0 units.
                    pc.RetentionPeriod = "hours";
                    pc.RetentionUnits = (reader.IsDBNull(retentionInd)) ? 0 : reader.GetInt32(retentionInd);
                    // Archive definitions without a joined media set get a fixed residence name
                    // instead of an empty string.
                    if( ps.CanonicalLevel == "Archive" && String.IsNullOrEmpty(pc.Residence) )
                    {
                        pc.Residence = "Vault Store";
                    }
                    ps.PolicyCopy.Add(pc);

                    // The schedule is yielded before its options are examined, so a conversion
                    // schedule always follows its source schedule in the sequence.
                    yield return ps;

                    int backupOpt3 = (reader.IsDBNull(opt3Ind)) ? 0 : reader.GetInt32(opt3Ind);
                    // Either of the two option bits triggers the conversion schedule. If
                    // 0x20000000 is set it is "With backup"; otherwise only 0x10000000 is set and
                    // it is "After backup". Example: 0x10000000 gives "After backup", and
                    // 0x30000000 gives "With backup".
                    if ( (backupOpt3 & 0x30000000) != 0 &&
                        !p2vScheduleAdded )
                    {
                        p2vScheduleAdded = true;
                        PolicySchedule ps2 = new PolicySchedule();
                        if( (backupOpt3 & 0x20000000) != 0)
                        {
                            ps2.ScheduleType = "With backup";
                        }
                        else
                        {
                            ps2.ScheduleType = "After backup";
                        }
                        ps2.CanonicalLevel = "Snapshot";
                        ps2.Description = "Convert Physical To Virtual";
                        ps2.EffectiveDate = ps.EffectiveDate;
                        ps2.NumCopies = 1;
                        // Shares the source schedule's policy, effective date and copy settings,
                        // but gets its own new schedule and copy IDs.
                        ps2.PolicyID = ps.PolicyID;
                        ps2.ScheduleID = Guid.NewGuid().ToString();
                        ps2.ScheduleName = "Convert To Virtual";
                        ps2.ScheduleEnabled = true;
                        PolicyCopy pc2 = new PolicyCopy();
                        pc2.CopyNo = 1;
                        pc2.CopyID = System.Guid.NewGuid().ToString();
                        pc2.Residence = pc.Residence;
                        pc2.RetentionPeriod = pc.RetentionPeriod;
                        pc2.RetentionUnits = pc.RetentionUnits;
                        ps2.PolicyCopy.Add(pc2);
                        yield return ps2;
                    }
                }
            }
            // Reached only when the caller enumerates to the end.
            reader.Close();
        }

        /// <summary>
        /// Flattens the copies of the given schedules in order. If the caller passes the
        /// GetPolicySchedules iterator itself rather than a materialized list, the query runs again
        /// and the copy IDs differ from those the caller already holds.
        /// </summary>
        private IEnumerable<PolicyCopy> GetPolicyCopies(IEnumerable<PolicySchedule> schedules )
        {
            foreach( PolicySchedule ps in schedules )
            {
                foreach( PolicyCopy pc in ps.PolicyCopy )
                {
                    yield return pc;
                }
            }
        }

        /// <summary>
        /// Registers each distinct, non-empty client name in Clients. Null entries, empty names and
        /// names already present are skipped, so repeated calls never add duplicates.
        /// </summary>
        private void AddClients(PolicyClient[] policyClients)
        {
            if (Clients != null && policyClients != null)
            {
                foreach( PolicyClient pc in policyClients )
                {
                    if (pc != null && !String.IsNullOrEmpty(pc.ClientName) && !Clients.ContainsKey(pc.ClientName))
                    {
                        Client c = new Client();
                        if (c != null)
                        {
                            c.ClientName = pc.ClientName;
                            Clients.Add(pc.ClientName, c);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Materializes the clients through ExecutePolicyCapturedMethod under the
        /// "PolicyClientsTag" tag, then adds their names to Clients before returning the same
        /// array.
        /// </summary>
        private PolicyClient[] GetPolicyClientsWithCapture()
        {
            // client is used for jobs as well as policy clients
            PolicyClient[] policyClients = ExecutePolicyCapturedMethod(() => GetPolicyClients().ToArray(), "PolicyClientsTag");

            AddClients(policyClients);

            return policyClients;
        }

        /// <summary>
        /// Yields one client per distinct policy and client-name pair. ClientID joins the policy
        /// GUID and the client name with "~", the same form GetPolicyTargets builds for
        /// PolicyTarget.ClientID, which is how targets find their client.
        /// </summary>
        private IEnumerable<PolicyClient> GetPolicyClients()
        {
            // Only type-41 resources of subtypes 6 and 2 are joined. When none joins,
            // r.DisplayName is null and the name falls back to UserDefinedName, matching
            // SetClientAndTarget's other cases. Subtype 2 uses UserDefinedName, and subtype 6 uses
            // DisplayName when it is present. The WHERE clause keeps containers without such a
            // resource, or whose resource has a backup script entry.
            string SqlStatement = @"
                SELECT DISTINCT 
                    p.PolicyID, 
                    CASE 
                        WHEN (r.ResourceTypeId = 41 AND r.ResourceSubType = 2)
                            THEN rc.UserDefinedName
                            ELSE ISNULL(r.DisplayName, rc.UserDefinedName) 
                    END AS ClientName, 
                    rc.OSVersionInfo
                        FROM Policy p WITH (NOLOCK)
                        JOIN BEJobs j WITH (NOLOCK) ON p.PolicyID = j.PolicyID
                        JOIN ResourceContainer rc WITH (NOLOCK) ON j.ResourceContainerID = rc.ResourceContainerID
                        LEFT JOIN Resource r WITH (NOLOCK) ON rc.ResourceContainerID = r.ResourceContainerID AND 
                            r.ResourceTypeId = 41 AND (r.ResourceSubType = 6 OR r.ResourceSubType = 2)
                        WHERE r.ResourceID IS NULL OR r.ResourceID IN (SELECT ResourceID FROM BackupScriptEntries)";
            SqlCommand cmd = sql.CreateCommand();
            cmd.CommandText = SqlStatement;
            SqlDataReader reader = cmd.ExecuteReader();
            int clientInd = reader.GetOrdinal("ClientName"),
                osInd = reader.GetOrdinal("OSVersionInfo"),
                policyIdInd = reader.GetOrdinal("PolicyId");
            while( reader.Read() )
            {
                PolicyClient pc = new PolicyClient();
                pc.PolicyID = reader.GetGuid(policyIdInd).ToString();
                // A null client name becomes an empty string, giving an ID such as "<policy>~".
                pc.ClientName = (reader.IsDBNull(clientInd)) ? "" : reader.GetString(clientInd);
                pc.ClientID = pc.PolicyID + "~" + pc.ClientName;
                pc.ClientPlatform = (reader.IsDBNull(osInd)) ? "" : reader.GetString(osInd);
                yield return pc;
            }
            reader.Close();
        }

        /// <summary>
        /// Materializes the targets through ExecutePolicyCapturedMethod under the
        /// "PolicyTargetsTag" tag.
        /// </summary>
        private PolicyTarget[] GetPolicyTargetsWithCapture()
        {
            return ExecutePolicyCapturedMethod(() => GetPolicyTargets().ToArray(), "PolicyTargetsTag");
        }

        /// <summary>
        /// Derives the client and target names for a resource; the naming must agree with
        /// GetPolicyClients for client IDs to match.
        /// </summary>
        private void SetClientAndTarget( int resourceType, int resourceSubType, string userDefinedName, string displayName, string resourceName, string path,
            out string clientName, out string targetName)
        {
            if (resourceType == 41 && resourceSubType == 6)
            {
                // VMware vCenter Server via ESXi or vCenter
                clientName = displayName;
                targetName = resourceName;
            }
            else if (resourceType == 41 && resourceSubType == 2)
            {
                // Here the container's user-defined name is the client and the display name is the
                // target.
                clientName = userDefinedName;
                targetName = displayName;
            }
            else
            {
                // all other types, client is defined as possibly beginning part of resource name delimited by a backslash
                // example, when client name is computerB, resource name is COMPUTERB\ROOT
                clientName = userDefinedName;
                // Removes the client name wherever it occurs in the resource name, then trims
                // leading spaces and backslashes. Example: user name "SRV1" and resource "SRV1\C:"
                // give "C:", and path "Data" then makes "C:\Data". A null or empty user name keeps
                // the whole resource name, and a null resource name yields an empty target.
                targetName = (String.IsNullOrEmpty(userDefinedName) ? (resourceName ?? "") : (resourceName ?? "").Replace(userDefinedName, "")).TrimStart(new char[] { ' ', '\\' }); 
                if (!String.IsNullOrEmpty(path))
                {
                    targetName += "\\" + path;
                }
            }
        }

        /// <summary>
        /// Fills excludedTargets from backup script entries with OperType 0, keyed by client name
        /// and then by target name. Path is passed to SetClientAndTarget as null, so keys never
        /// include it; the path is instead stored in PerClientExcludedTarget. The first row for a
        /// target creates its entry, and later rows add their paths. Rows whose client or target
        /// name comes out empty are ignored.
        /// </summary>
        private void GetExcludedPolicyTargets()
        {
            string SqlStatement = @"
             SELECT DISTINCT r.ResourceName, r.DisplayName, rc.UserDefinedName, bse.PathName, r.ResourceTypeID, r.ResourceSubType
                FROM Resource r WITH (NOLOCK)
                    JOIN ResourceContainer rc WITH (NOLOCK) 
			            ON r.ResourceContainerID = rc.ResourceContainerID
                    JOIN BackupScriptEntries bse WITH (NOLOCK)
			            ON bse.ResourceID = r.ResourceID 
	            WHERE bse.OperType = 0
                ORDER BY r.ResourceName
            ";
            SqlCommand cmd = sql.CreateCommand();
            cmd.CommandText = SqlStatement;
            SqlDataReader reader = cmd.ExecuteReader();
            int resNameInd = reader.GetOrdinal("ResourceName");
            int dispNameInd = reader.GetOrdinal("DisplayName");
            int recContUserNameInd = reader.GetOrdinal("UserDefinedName");
            int pathInd = reader.GetOrdinal("PathName");
            int resTypeId = reader.GetOrdinal("ResourceTypeID");
            int resSubTypeId = reader.GetOrdinal("ResourceSubType");
            while (reader.Read())
            {
                string resName = (reader.IsDBNull(resNameInd)) ? null : reader.GetString(resNameInd);
                string uName = (reader.IsDBNull(recContUserNameInd)) ? null : reader.GetString(recContUserNameInd);
                string dName = (reader.IsDBNull(dispNameInd)) ? null : reader.GetString(dispNameInd);
                string path = (reader.IsDBNull(pathInd)) ? null : reader.GetString(pathInd);
                // The type columns are read without null checks, so both must be non-null in every
                // row.
                int rType = reader.GetInt32(resTypeId);
                int rSubType = reader.GetInt32(resSubTypeId);
                string clientName, targetName;
                SetClientAndTarget(rType, rSubType, uName, dName, resName, null, out clientName, out targetName);
                if (!String.IsNullOrEmpty(clientName) &&
                    !String.IsNullOrEmpty(targetName))
                {
                    IDictionary<string, PerClientExcludedTarget> perClientTargets = null;
                    if (excludedTargets.ContainsKey(clientName))
                    {
                        perClientTargets = excludedTargets[clientName];
                    }
                    else
                    {
                        perClientTargets = new Dictionary<string, PerClientExcludedTarget>();
                        if (perClientTargets != null)
                            excludedTargets.Add(clientName, perClientTargets);
                    }
                    if (perClientTargets != null)
                    {
                        PerClientExcludedTarget pcet = null;
                        if (perClientTargets.ContainsKey(targetName))
                        {
                            pcet = perClientTargets[targetName];
                            if (pcet != null)
                            {
                                pcet.AddPath(path);
                            }
                        }
                        else
                        {
                            pcet = new PerClientExcludedTarget(path);
                            if( pcet != null )
                                perClientTargets.Add(targetName, pcet);
                        }
                    }
                }
            }
            reader.Close();
        }

        private IDictionary<string, IDictionary<string, PerClientExcludedTarget>> excludedTargets = new Dictionary<string, IDictionary<string, PerClientExcludedTarget>>();
        /// <summary>
        /// Looks up the exact client and target pair in excludedTargets. It returns false with
        /// partiallyExcluded false when either name is empty or no entry exists; otherwise both
        /// results come from the stored PerClientExcludedTarget.
        /// </summary>
        private bool ExcludedAllTargets(string clientName, string targetName, out bool partiallyExcluded)
        {
            partiallyExcluded = false;
            if (!String.IsNullOrEmpty(clientName) && !String.IsNullOrEmpty(targetName) && excludedTargets.ContainsKey(clientName))
            {
                IDictionary<string, PerClientExcludedTarget> perClientTargets = excludedTargets[clientName];
                if( perClientTargets != null )
                {
                    if (perClientTargets.ContainsKey(targetName))
                    {
                        PerClientExcludedTarget pcet = perClientTargets[targetName];
                        if (pcet != null)
                        {
                            partiallyExcluded = pcet.PartiallyExcluded;
                            return pcet.ExcludedAll;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Being an iterator, it loads the exclusion map only when enumeration begins, and the map
        /// must be filled before any lookup. Rows come from backup script entries with OperType 1,
        /// plus every resource whose type is not 41 even without such an entry.
        /// </summary>
        private IEnumerable<PolicyTarget> GetPolicyTargets()
        {
            GetExcludedPolicyTargets();
            string SqlStatement = @"
                SELECT DISTINCT p.PolicyID, r.ResourceName, rc.UserDefinedName, r.DisplayName, se.PathName,
                    r.ResourceTypeID, r.ResourceSubType
                FROM Policy p WITH (NOLOCK)
                JOIN BEJobs j WITH (NOLOCK) ON p.PolicyID = j.PolicyID
                JOIN ResourceContainer rc WITH (NOLOCK) ON j.ResourceContainerID = rc.ResourceContainerID
                JOIN Resource r WITH (NOLOCK) ON rc.ResourceContainerID = r.ResourceContainerID
                LEFT JOIN BackupScriptEntries se ON se.ResourceID = r.ResourceID AND se.OperType = 1
                WHERE se.BackupScriptEntriesKey IS NOT NULL OR r.ResourceTypeID != 41
            ";
            SqlCommand cmd = sql.CreateCommand();
            cmd.CommandText = SqlStatement;
            SqlDataReader reader = cmd.ExecuteReader();
            int policyInd = reader.GetOrdinal("PolicyID");
            int resNameInd = reader.GetOrdinal("ResourceName");
            int userDefNameInd = reader.GetOrdinal("UserDefinedName");
            int dispNameInd = reader.GetOrdinal("DisplayName");
            int pathInd = reader.GetOrdinal("PathName");
            int resTypeId = reader.GetOrdinal("ResourceTypeID");
            int resSubTypeId = reader.GetOrdinal("ResourceSubType");

            while (reader.Read())
            {
                string policyId = reader.GetGuid(policyInd).ToString();
                string resName = (reader.IsDBNull(resNameInd)) ? null : reader.GetString(resNameInd);
                string userDefName = (reader.IsDBNull(userDefNameInd)) ? null : reader.GetString(userDefNameInd);
                string dispName = (reader.IsDBNull(dispNameInd)) ? null : reader.GetString(dispNameInd);
                string path = (reader.IsDBNull(pathInd)) ? null : reader.GetString(pathInd); ;
                int rType = reader.GetInt32(resTypeId);
                int rSubType = reader.GetInt32(resSubTypeId);

                string clientName, targetName;
                // Unlike the exclusion pass, the path is passed here, so the lookup below uses the
                // target name with any appended path.
                SetClientAndTarget(rType, rSubType, userDefName, dispName, resName, path, out clientName, out targetName);

                bool partiallyExcluded;
                // Targets that are fully excluded are dropped; partly excluded ones are kept and
                // marked.
                if (ExcludedAllTargets(clientName, targetName, out partiallyExcluded))
                    continue;
                // add (Partial) if part of the target was excluded.
                if (partiallyExcluded)
                {
                    targetName += " (Partial)";
                }
                PolicyTarget pt = new PolicyTarget();
                pt.TargetName = targetName;
                pt.ClientID = policyId + "~" + clientName;
                // A new random ID is made for every row, so target IDs change between
                // enumerations.
                pt.TargetID = System.Guid.NewGuid().ToString();
                yield return pt;
            }
            reader.Close();
        }
    }
}
