/*
 * Collects backup policy definitions from a log share into one CombinedPolicyInfo. GetPolicies
 * first walks the file-system policy sets, then the per-type sets under the other-policy
 * directory. Each policy and schedule file pair goes through GetPerTypePolicies and GetPolicyInfo,
 * which pass the policy text to a per-type IHpDpClient for clients and retention and to
 * HpDpSchedule for schedules. Clients and error and warning counts build up in the instance fields
 * during both walks. They are copied into the result only at the end of GetPolicies.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using System.IO;

namespace DataProtector
{
    internal class HpDpPolicy
    {
        /// <summary>
        /// The Name group captures the quoted text after DATALIST or BARLIST. When it yields
        /// nothing usable, GetPerTypePolicies uses the file name instead.
        /// </summary>
        private static readonly String PolicyNameRegEx = "(DATALIST|BARLIST) \"(?<Name>.+)\"";
        /// <summary>
        /// Captures the rest of the text after "DESCRIPTION ". GetPolicyInfo passes it through
        /// HpDpUtility.CleanData.
        /// </summary>
        private static readonly String PolicyDescriptionRegEx = "DESCRIPTION (?<Description>.+)";

        /// <summary>
        /// Used only by IsInThePast, which compares one-time calendar dates against the current
        /// time in this zone.
        /// </summary>
        private TimeZoneInfo serverTimeZone;
        /// <summary>
        /// Filled by AddClients while the share is walked. Nothing here clears it, so it keeps what
        /// earlier calls added.
        /// </summary>
        private List<ClientInfo> clientInfoList = new List<ClientInfo>();
        /// <summary>
        /// Receives read-listing errors, client, retention and schedule status, and per-file
        /// warnings during the walk. GetPolicies copies it into its result.
        /// </summary>
        private CollectionStatus collectPolicyStatus = new CollectionStatus();

        public HpDpPolicy(TimeZoneInfo serverTimeZone)
        {
            this.serverTimeZone = serverTimeZone; 
        }

        public CombinedPolicyInfo GetPolicies(String policyLogPath)
        {
            var policyInfo = new CombinedPolicyInfo();

            var policyList = new List<PolicyInfo>();
            // An empty path records one non-recoverable error and returns a result with no
            // policies. Neither walk is attempted.
            if (String.IsNullOrEmpty(policyLogPath))
            {
                Logger.LogDomError("Log share path is empty");
                policyInfo.FoundNonRecoverableError();

                return policyInfo;
            }

            // Read FS policies
            policyList.AddRange(this.GetFileSystemPolicies(policyLogPath));
            // Read non-FS policies 
            policyList.AddRange(this.GetNonFileSystemPolicies(policyLogPath));

            policyInfo.AddPolicies(policyList.ToArray());
            // Clients are added only now because both walks fill clientInfoList as they go.
            policyInfo.AddClients(this.clientInfoList.ToArray());
            // Resolves to the CombinedPolicyInfo overload, which adds the instance totals to the
            // result's counts.
            SetPolicyError(policyInfo, collectPolicyStatus);

            return policyInfo;
        }

        /// <summary>
        /// Adds each count of collectionStatus onto statusSummary. If either argument is null,
        /// nothing happens.
        /// </summary>
        private void SetPolicyError(CollectionStatus statusSummary, CollectionStatus collectionStatus)
        {
            if ((statusSummary != null) && (collectionStatus != null))
            {
                statusSummary.FoundNonRecoverableError(collectionStatus.NumberOfNonRecoverableErrors);
                statusSummary.FoundRecoverableError(collectionStatus.NumberOfRecoverableErrors);
                statusSummary.FoundWarning(collectionStatus.NumberOfWarnings);
            }
        }

        private void SetPolicyError(CombinedPolicyInfo policyInfo, CollectionStatus collectionStatus)
        {
            if ((policyInfo != null) && (collectionStatus != null))
            {
                policyInfo.FoundNonRecoverableError(collectionStatus.NumberOfNonRecoverableErrors);
                policyInfo.FoundRecoverableError(collectionStatus.NumberOfRecoverableErrors);
                policyInfo.FoundWarning(collectionStatus.NumberOfWarnings);
            }
        }

        /// <summary>
        /// Moves one per-file result into the walk. Its clients are filtered and get IDs through
        /// AddClients, and its warnings go into collectPolicyStatus. Only warnings are carried
        /// over, which are the only counts GetPerTypePolicies records.
        /// </summary>
        private void AddPolicies(CombinedPolicyInfo info, List<PolicyInfo> policyInfoList)
        {
            if (info != null)
            {
                this.AddClients(info.Clients);
                this.collectPolicyStatus.FoundWarning(info.NumberOfWarnings);

                if (policyInfoList != null)
                {
                    policyInfoList.AddRange(info.Policies);
                }
            }
        }

        /// <summary>
        /// Every set found here uses the file-system policy directory name as its policy type. The
        /// set paths are relative and are joined to logPath before reading.
        /// </summary>
        private PolicyInfo[] GetFileSystemPolicies(String logPath)
        {
            var policyList = new List<PolicyInfo>();

            if (!String.IsNullOrWhiteSpace(logPath))
            {
                PathAccessStatus status;
                PolicyFileSet[] policyFiles = FileUtility.GetPolicyFilesOrDirectories(logPath, HpDpPluginConfig.FileSystemPolicyDirectory, HpDpPluginConfig.FileSystemScheduleDirectory, false, out status);
                if ((policyFiles != null) && (policyFiles.Length > 0))
                {
                    foreach (var fileSet in policyFiles)
                    {
                        if (fileSet != null)
                        {
                            CombinedPolicyInfo policyInfo = this.GetPerTypePolicies(HpDpPluginConfig.FileSystemPolicyDirectory, Path.Combine(logPath, fileSet.PolicyFilePath), Path.Combine(logPath, fileSet.ScheduleFilePath));
                            AddPolicies(policyInfo, policyList);
                        }
                    }
                }
                else
                {
                    // Whenever the listing returns no sets, whether empty or null, its errors are
                    // counted as recoverable and its warnings as warnings.
                    this.collectPolicyStatus.FoundRecoverableError(status.NumberOfErrors);
                    this.collectPolicyStatus.FoundWarning(status.NumberOfWarnings);
                }
            }

            return policyList.ToArray();
        }

        /// <summary>
        /// Walks in two levels. The first listing (flag true) returns one set per policy type. Each
        /// set is listed again (flag false) to reach the individual policy and schedule file pairs.
        /// </summary>
        private PolicyInfo[] GetNonFileSystemPolicies(String basePath)
        {
            var policyList = new List<PolicyInfo>();

            if (String.IsNullOrWhiteSpace(basePath))
            {
                Logger.LogError("Unexpected empty base path for non file system policies");
                this.collectPolicyStatus.FoundRecoverableError();
            }
            else
            {
                PathAccessStatus status;
                PolicyFileSet[] opPolicyFiles = FileUtility.GetPolicyFilesOrDirectories(basePath, HpDpPluginConfig.OthersPolicyDirectory, HpDpPluginConfig.OthersScheduleDirectory, true, out status);
                if ((opPolicyFiles != null) && (opPolicyFiles.Length > 0))
                {
                    foreach (PolicyFileSet opFileSet in opPolicyFiles)
                    {
                        if (opFileSet != null)
                        {
                            // The last segment of the type-level path becomes the type name. It
                            // selects the IHpDpClient and the reported PolicyType for every policy
                            // under it.
                            string policyOptionType = Path.GetFileName(opFileSet.PolicyFilePath);
                            // Reuses status, so a failure at this level is reported from this
                            // listing rather than the outer one.
                            PolicyFileSet[] subPolicyFileSets = FileUtility.GetPolicyFilesOrDirectories(basePath, opFileSet.PolicyFilePath, opFileSet.ScheduleFilePath, false, out status);
                            if ((subPolicyFileSets != null) && (subPolicyFileSets.Length > 0))
                            {
                                foreach (PolicyFileSet subPolicyFileSet in subPolicyFileSets)
                                {
                                    if (subPolicyFileSet != null)
                                    {
                                        CombinedPolicyInfo policyInfo = this.GetPerTypePolicies(policyOptionType, Path.Combine(basePath, subPolicyFileSet.PolicyFilePath), Path.Combine(basePath, subPolicyFileSet.ScheduleFilePath));
                                        AddPolicies(policyInfo, policyList);
                                    }
                                }
                            }
                            else
                            {
                                this.collectPolicyStatus.FoundRecoverableError(status.NumberOfErrors);
                                this.collectPolicyStatus.FoundWarning(status.NumberOfWarnings);
                            }
                        }
                    }
                }
                else
                {
                    // Reached when no policy type sets were found at all. Its counts are kept as
                    // recoverable errors and warnings.
                    this.collectPolicyStatus.FoundRecoverableError(status.NumberOfErrors);
                    this.collectPolicyStatus.FoundWarning(status.NumberOfWarnings);
                }
            }

            return policyList.ToArray();
        }

        /// <summary>
        /// Reads one policy file and one schedule file and returns at most one policy plus its
        /// clients. Problems are only counted as warnings: one for each warning a read reports, and
        /// one more for each file whose content is empty. A blank path on either side returns an
        /// empty result.
        /// </summary>
        private CombinedPolicyInfo GetPerTypePolicies(String policyTypeName, String policyFilePath, String scheduleFilePath)
        {
            var policyInfo = new CombinedPolicyInfo();
            if (!String.IsNullOrWhiteSpace(policyFilePath) && !String.IsNullOrWhiteSpace(scheduleFilePath))
            {
                String policyFileName = Path.GetFileName(policyFilePath);

                uint warnings;
                String policyContent = FileUtility.ReadFile(policyFilePath, out warnings);
                policyInfo.FoundWarning(warnings);

                String scheduleContent = FileUtility.ReadFile(scheduleFilePath, out warnings);
                policyInfo.FoundWarning(warnings);

                if (String.IsNullOrEmpty(policyContent))
                {
                    Logger.LogWarn("Empty policy content for '{0}' with type:'{1}'", policyFileName, policyTypeName);
                    policyInfo.FoundWarning();
                }

                if (String.IsNullOrEmpty(scheduleContent))
                {
                    Logger.LogWarn("Empty schedule content for '{0}' with type:'{1}'", policyFileName, policyTypeName);
                    policyInfo.FoundWarning();
                }

                // When the Name match is blank or missing, the policy is named after its file.
                String policyName = RegExUtility.GetRegExMatch(policyContent, PolicyNameRegEx);
                if (String.IsNullOrWhiteSpace(policyName))
                {
                    policyName = policyFileName;
                }

                ClientInfo[] clientInfos;
                var pi = this.GetPolicyInfo(policyName, policyTypeName, policyContent, scheduleContent, out clientInfos);
                if (pi != null)
                {
                    policyInfo.AddPolicies(new PolicyInfo[] { pi });
                }

                if (clientInfos != null)
                {
                    policyInfo.AddClients(clientInfos);
                }
            }
            return policyInfo;
        }

        /// <summary>
        /// A policy is built only when the content is not blank, a client exists for the type, and
        /// that client reports support. An unsupported client still yields clients, read with an
        /// empty policy ID, but returns null.
        /// </summary>
        private PolicyInfo GetPolicyInfo(String policyName, String policyTypeName, String policyContent, String scheduleContent, out ClientInfo[] clientInfos)
        {
            clientInfos = null;

            PolicyInfo pi = null;
            if (!String.IsNullOrWhiteSpace(policyContent))
            {
                IHpDpClient hpDpClient = HpDpClient.GetInstance(policyTypeName);
                if (hpDpClient != null)
                {
                    CollectionStatus retClientStatus = null;

                    if (hpDpClient.SupportedClient())
                    {
                        pi = new PolicyInfo();
                        pi.Enabled = true;
                        pi.PolicyID = Guid.NewGuid().ToString();
                        // PolicyType comes from the plugin config's mapping for the type name, and
                        // PolicyName appends it: name "Nightly" with PolicyType "FS" gives
                        // "Nightly_FS".
                        pi.PolicyType = HpDpPluginConfig.GetInstance().GetPolicyTypeName(policyTypeName);
                        pi.PolicyName = String.Format("{0}_{1}", policyName, pi.PolicyType);
                        pi.PolicyDescription = HpDpUtility.CleanData(RegExUtility.GetRegExMatch(policyContent, PolicyDescriptionRegEx));

                        clientInfos = hpDpClient.GetClients(pi.PolicyID, policyContent, out retClientStatus);

                        // This reuses retClientStatus: each client keeps one status for both
                        // calls, so the copy GetRetention returns already holds the GetClients
                        // counts, and they reach the counts once.
                        RetentionInfo retentionInfo = hpDpClient.GetRetention(pi.PolicyID, policyContent, out retClientStatus);

                        CollectionStatus retSchedStatus = null;
                        bool isEnabled;
                        // isEnabled and retSchedStatus come from parsing the schedule text under
                        // the same policy ID.
                        var policySchedules = new HpDpSchedule().GetSchedules(pi.PolicyID, scheduleContent, out retSchedStatus, out isEnabled);

                        // A policy that is otherwise enabled is still reported disabled when every
                        // calendar on it is a one-time run that has already passed.
                        pi.Enabled = isEnabled && !IsOneTimeInThePast(policySchedules);
                        // Resolves to the CollectionStatus overload, adding the schedule counts to
                        // the instance totals.
                        SetPolicyError(this.collectPolicyStatus, retSchedStatus);
                        if ((policySchedules != null) && (policySchedules.Length > 0))
                        {
                            foreach (PolicySchedule policySchedule in policySchedules)
                            {
                                if (retentionInfo != null)
                                {
                                    // Schedule values win over retention values. RetentionUnits 0
                                    // falls back to retentionInfo.units, and a null
                                    // RetentionPeriod falls back to retentionInfo.period. With no
                                    // retention info, schedules are still attached but have no
                                    // copies.
                                    var policyCopy = new PolicyCopy()
                                    {
                                        ScheduleID = policySchedule.ScheduleID,
                                        RetentionUnits = (policySchedule.RetentionUnits == 0) ? retentionInfo.units : policySchedule.RetentionUnits,
                                        RetentionPeriod = policySchedule.RetentionPeriod ?? retentionInfo.period,
                                        Residence = retentionInfo.residence,
                                        CopyID = Guid.NewGuid().ToString(),
                                        CopyNo = 0,
                                        RetentionValue = retentionInfo.optionValue
                                    };
                                    policySchedule.PolicyCopy.Add(policyCopy);
                                }
                            }
                            pi.PolicySchedule.AddRange(policySchedules);
                        }
                    }
                    else
                    {
                        clientInfos = hpDpClient.GetClients(String.Empty, policyContent, out retClientStatus);
                    }
                    // Runs on both branches, so client status is merged even for unsupported
                    // types.
                    SetPolicyError(this.collectPolicyStatus, retClientStatus);
                }
            }

            return pi;
        }

        /// <summary>
        /// Returns true only when at least one calendar exists and all of them are one-time and
        /// past. For example, one past one-time calendar plus one recurring calendar gives false.
        /// Empty or null input gives false.
        /// </summary>
        private bool IsOneTimeInThePast(PolicySchedule[] policySchedules)
        {
            if (policySchedules == null || !policySchedules.Any())
            {
                return false;
            }

            var calendars = policySchedules.SelectMany(ps => ps.PolicyCalendar).ToList();
            return calendars.Any() && calendars.All(cal => cal.IsOneTime && IsInThePast(cal));
        }

        /// <summary>
        /// A date with any missing part, from year to second, is never treated as past. The
        /// assembled date is read as server wall-clock time and compared with the current time
        /// converted into serverTimeZone.
        /// </summary>
        private bool IsInThePast(PolicyCalendar pc)
        {
            if (pc.Year != null)
            {
                if (pc.Month != null)
                {
                    if (pc.Day != null)
                    {
                        if (pc.Hour != null)
                        {
                            if (pc.Minute != null)
                            {
                                if (pc.Second != null)
                                    return new DateTime((int)pc.Year, (int)pc.Month, (int)pc.Day, (int)pc.Hour, (int)pc.Minute, (int)pc.Second) < TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, serverTimeZone);
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Skips null clients and those with an empty name. Every kept client gets a fresh GUID Id,
        /// overwriting any earlier Id. Duplicates are not merged.
        /// </summary>
        private void AddClients(ClientInfo[] clients)
        {
            if (clients != null)
            {
                foreach (ClientInfo clientInfo in clients)
                {
                    if ((clientInfo != null) && (!String.IsNullOrEmpty(clientInfo.Name)))
                    {
                        clientInfo.Id = Guid.NewGuid().ToString();
                        this.clientInfoList.Add(clientInfo);
                    }
                }
            }
        }
    }
}
