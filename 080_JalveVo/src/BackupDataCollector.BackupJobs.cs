/*
 * Turns one dynamic backup record into a Selrifen.ManagedAPI.BackupJob and stores it in
 * _backupJobs. A record is dropped if it falls outside StartTime..EndTime (when date filtering is
 * on) or is newer than its policy's last vault backup. Two lookups, keyed by server name and then
 * by policy name, add details to the job. The "a" lookup supplies the target and vault events, and
 * the "e" lookup supplies the schedule, retention, agent version and client details. After the job
 * is stored, the latest completion date seen so far is advanced.
 */
using System;
using System.Collections.Generic;

namespace JalveVo
{
    internal partial class BackupDataCollector
    {

        private void AddBackupJob(string cName, dynamic bl, Dictionary<string, Dictionary<string, object>> aServerToPolicies, Dictionary<string, Dictionary<string, object>> eServerToPolicies, bool ignorDate = true)
        {

            // DateTime.Parse throws if the normalized date is missing or unparseable, so a bad
            // record stops this call before anything is stored.
            DateTime backupDate = DateTime.Parse(bl["NormalizedBackupDate"]);
            long backupDate1 = Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(backupDate);

            // Only when ignorDate is true is the record checked against the StartTime..EndTime
            // window, both ends inclusive.
            if (ignorDate)
            {
                if ((backupDate1 < StartTime) || (backupDate1 > EndTime)) return;
            }

            Selrifen.ManagedAPI.BackupJob bj = new Selrifen.ManagedAPI.BackupJob()
            {
                LevelName = incLevelName,
                LevelCode = BackupLevelNameMap[incLevelName].LevelCode,
                CanonicalLevel = BackupLevelNameMap[incLevelName].CanonicalName
            };
            bj.ClientName = bl["ServerName"];
            bj.StartDate = backupDate1;
            bj.GroupDate = bj.StartDate;
            // JobDuration is not assigned anywhere in this method, so GroupDuration copies
            // whatever value it already holds.
            bj.GroupDuration = bj.JobDuration;
            bj.GroupName = cName + "\\" + bl["BackupPolicyName"];
            bj.GroupSession = bl["GroupName"];
            bj.PolicyName = bl["BackupPolicyName"];

            // A truthy OnSite marks the job as Disk, and anything else marks it as Vault.
            if (bl["OnSite"])
            {
                bj.ProprietaryType = "Disk";
                bj.CanonicalType = "Disk";
            }
            else
            {
                bj.ProprietaryType = "Vault";
                bj.CanonicalType = "Vault";
            }

            // jobLogs are converted to events
            Selrifen.ManagedAPI.BackupEvent be;

            // A server or policy missing from either lookup just skips that block, and the job
            // still gets built from the record alone.
            if (aServerToPolicies.ContainsKey(bl["ServerName"]))
            {
                if (aServerToPolicies[bl["ServerName"]].ContainsKey(bl["BackupPolicyName"]))
                {
                    var aPolicy = aServerToPolicies[bl["ServerName"]][bl["BackupPolicyName"]];

                    var vi = aPolicy["LastBackupToVault"];
                    if (vi != null)
                    {
                        DateTime lastBackupToVaultDate = DateTime.Parse(aPolicy["LastBackupToVault"]);
                        // A record dated after the policy's LastBackupToVault is dropped here,
                        // before any job, event or client is stored.
                        if (backupDate > lastBackupToVaultDate) return;
                    }

                    bj.TargetName = aPolicy["Directory"];

                    // The event is built every time but attached only if the vault name is
                    // non-empty.
                    be = new Selrifen.ManagedAPI.BackupEvent
                    {
                        ErrorCount = 0,
                        ErrorSet = 0,
                        EventDate = bj.StartDate,
                    };

                    if (!string.IsNullOrEmpty(aPolicy["SourceVault"]))
                    {
                        be.MessageText = "SourceVault: " + aPolicy["SourceVault"];
                        bj.BackupEvent.Add(be);
                    }

                    be = new Selrifen.ManagedAPI.BackupEvent
                    {
                        ErrorCount = 0,
                        ErrorSet = 0,
                        EventDate = bj.StartDate,
                    };

                    if (!string.IsNullOrEmpty(aPolicy["TargetVault"]))
                    {
                        be.MessageText = "TargetVault: " + aPolicy["TargetVault"];
                        bj.BackupEvent.Add(be);
                    }
                }
            }

            if (eServerToPolicies.ContainsKey(bl["ServerName"]))
            {
                if (eServerToPolicies[bl["ServerName"]].ContainsKey(bl["BackupPolicyName"]))
                {
                    var ePolicy = eServerToPolicies[bl["ServerName"]][bl["BackupPolicyName"]];

                    bj.ScheduleName = ePolicy["ScheduleName"];
                    // Any schedule other than "Custom" replaces LevelName with contLevelName.
                    // LevelCode and CanonicalLevel keep the values mapped from incLevelName.
                    if (ePolicy["ScheduleName"] != "Custom") bj.LevelName = contLevelName;

                    be = new Selrifen.ManagedAPI.BackupEvent
                    {
                        ErrorCount = 0,
                        ErrorSet = 0,
                        EventDate = bj.StartDate,
                        MessageText = "Retention: " + ePolicy["RetentionName"]
                    };

                    bj.BackupEvent.Add(be);

                    // Version is overwritten on each matched record, so the last one processed
                    // wins.
                    Version = ePolicy["AgentVersion"];

                    // Only the first job for a client creates its entry, and later records never
                    // update it.
                    if (!_clients.ContainsKey(bj.ClientName))
                    {
                        Selrifen.ManagedAPI.Client client = new Selrifen.ManagedAPI.Client();
                        client.ClientName = bj.ClientName;
                        client.ClientDescription = bj.Description;
                        client.ClientOs = ePolicy["OperatingSystem"];
                        client.ClientVersion = ePolicy["VssVersion"];
                        client.Contact = ePolicy["PrimaryContact"] + " Email: " + ePolicy["PrimaryContactEmail"];

                        _clients.Add(bj.ClientName, client);
                    }
                }
            }

            bj.ByteCount = bl["BackupSize"];
            bj.FileCount = bl["BackupObjects"];

            // With no directory from the "a" lookup, the target comes from the text after the last
            // " - " in the policy name. For example, "Daily - NAS1" gives ind 5 and target "NAS1".
            // A name without the separator, or one that starts with it (ind 0), gets Unknown.
            if (String.IsNullOrWhiteSpace(bj.TargetName))
            {
                int ind = bj.PolicyName.LastIndexOf(" - ");
                if (ind > 0)
                {
                    bj.TargetName = bj.PolicyName.Substring(ind + 3);
                }
                else
                {
                    bj.TargetName = Unknown;
                }
            }

            // The parts are joined without a separator and use the raw BackupDate rather than the
            // normalized one.
            bj.Key = bl["ServerName"] + bj.TargetName + bl["BackupDate"];
            // The events above were added before the key was known: they take it now.
            foreach (var added in bj.BackupEvent) added.JobKey = bj.Key;

            be = new Selrifen.ManagedAPI.BackupEvent
            {
                ErrorCount = 0,
                ErrorSet = 0,
                EventDate = bj.StartDate,
                MessageText = "Request completed successfully."
            };

            bj.BackupEvent.Add(be);

            // For a duplicate key the first job is kept and this one is discarded, but the
            // completion date below is still updated.
            if (!_backupJobs.ContainsKey(bj.Key))
            {
                _backupJobs.Add(bj.Key, bj);
            }

            // Only records that passed every filter above can advance _latestCompletionDate.
            if (backupDate > _latestCompletionDate)
            {
                Selrifen.ManagedAPI.Logger.LogInfo("Updating LCD (latestcompletiondate) to: {0}", backupDate);
                _latestCompletionDate = backupDate;
            }

        }
    }
}
