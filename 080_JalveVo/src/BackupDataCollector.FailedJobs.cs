/*
 * Turns policy status records into failed backup job entries and stores them in the shared
 * _backupJobs dictionary. AddFailedJobs walks every policy in the second map and keeps only those
 * with errors, status 1 and a last vault backup at least 30 days old. For each, it fills a
 * BackupJob with level, type, schedule and target details and attaches one BackupEvent holding the
 * error count. The first map is read only to look up a target directory by server and policy name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;
using Selrifen.ManagedAPI;

namespace JalveVo
{
    internal partial class BackupDataCollector
    {
        /// <summary>
        /// The outer keys of eServerToPolicies are never read; aServerToPolicies is looked up by
        /// ServerName, then BackupPolicyName.
        /// </summary>
        private void AddFailedJobs(string cName, Dictionary<string, Dictionary<string, dynamic>> aServerToPolicies, Dictionary<string, Dictionary<string, dynamic>> eServerToPolicies)
        {
            foreach (KeyValuePair<string, Dictionary<string, dynamic>> eServerEntry in eServerToPolicies)
            {
                foreach (KeyValuePair<string, dynamic> eServerPolicyEntry in eServerEntry.Value)
                {
                    dynamic failedPolicy = eServerPolicyEntry.Value;
                    // Days counts whole days only, so a gap of 29 days and 23 hours gives 29 and
                    // the policy is skipped.
                    if (((failedPolicy["CurrentBackupPolicyErrors"] > 0) && (failedPolicy["BackupPolicyStatus"] == 1))
                        && (DateTime.UtcNow - ((DateTime)DateTime.Parse(failedPolicy["LastBackupToVault"])).ToUniversalTime()).Days >= 30)
                    {
                        BackupJob aJobFailed = new BackupJob();
                        // Server and policy name together form the key that is used at the end to
                        // drop duplicates.
                        aJobFailed.Key = failedPolicy["ServerName"] + failedPolicy["BackupPolicyName"];
                        aJobFailed.LevelName = incLevelName;
                        // LevelCode and CanonicalLevel come from incLevelName and are not
                        // recomputed when LevelName is replaced for non-Custom schedules.
                        aJobFailed.LevelCode = BackupLevelNameMap[aJobFailed.LevelName].LevelCode;
                        aJobFailed.CanonicalLevel = BackupLevelNameMap[aJobFailed.LevelName].CanonicalName;
                        aJobFailed.ClientName = failedPolicy["ServerName"];
                        aJobFailed.StartDate = SelrifenUtils.ToSelrifenDate(((DateTime)DateTime.Parse(failedPolicy["LastUpdateCheck"])).ToUniversalTime());
                        aJobFailed.GroupDate = aJobFailed.StartDate;
                        aJobFailed.GroupDuration = aJobFailed.JobDuration;
                        aJobFailed.GroupName = cName + @"\" + failedPolicy["BackupPolicyName"];
                        aJobFailed.GroupSession = failedPolicy["GroupName"];
                        aJobFailed.PolicyName = failedPolicy["BackupPolicyName"];
                        // BackupToAppliance is used directly as a condition, so it must hold a
                        // boolean.
                        if (failedPolicy["BackupToAppliance"])
                        {
                            aJobFailed.ProprietaryType = "Disk";
                            aJobFailed.CanonicalType = "Disk";
                        }
                        else
                        {
                            aJobFailed.ProprietaryType = "Vault";
                            aJobFailed.CanonicalType = "Vault";
                        }
                        aJobFailed.ScheduleName = failedPolicy["ScheduleName"];
                        if (failedPolicy["ScheduleName"] != "Custom")
                        {
                            aJobFailed.LevelName = contLevelName;
                        }
                        if (aServerToPolicies.ContainsKey(failedPolicy["ServerName"]) && aServerToPolicies[failedPolicy["ServerName"]].ContainsKey(failedPolicy["BackupPolicyName"])) {
                            var evtLog = aServerToPolicies[failedPolicy["ServerName"]][failedPolicy["BackupPolicyName"]];
                            aJobFailed.TargetName = evtLog["Directory"];
                        }
                        else
                        {
                            // With no directory available, the text after the last " - " becomes
                            // the target. For example, "Nightly - D:\Data" gives "D:\Data".
                            int idx = aJobFailed.PolicyName.LastIndexOf(" - ");
                            // A result of -1 (no separator) or 0 (separator at the very start)
                            // falls back to Unknown.
                            if (idx > 0)
                            {
                                aJobFailed.TargetName = aJobFailed.PolicyName.Substring(idx + 3);
                            }
                            else
                            {
                                aJobFailed.TargetName = Unknown;
                            }
                        }

                        BackupEvent evtFailed = new BackupEvent();
                        evtFailed.ErrorCount = failedPolicy["CurrentBackupPolicyErrors"];
                        evtFailed.ErrorSet = (long)ErrorSet.BACKUP_NOT_AN_ERROR;
                        evtFailed.EventDate = aJobFailed.StartDate;
                        evtFailed.MessageText = "There are " + failedPolicy["CurrentBackupPolicyErrors"] + " errors";
                        aJobFailed.BackupEvent.Add(evtFailed);

                        // If a job with the same key is already stored, that earlier job is kept
                        // and this one is discarded.
                        if (!_backupJobs.ContainsKey(aJobFailed.Key))
                            _backupJobs.Add(aJobFailed.Key, aJobFailed);
                    }
                }
            }
        }
    }
}
