/*
 * Turns one protection job's running sessions into Session records and in-progress backup entries.
 * Each session whose status matches RUNNING is appended to the caller's list. It is also added,
 * keyed by its id, to the shared _inProgressBackupJobs dictionary unless that key is already
 * present.
 */
using System;
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using System.Web.Script.Serialization;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json.Linq;
using Renci.SshNet;
using System.Data.Odbc;

namespace SpectrumProtectPlus
{
    partial class BackupDataCollector
    {

        private void CollectInProgressSessions(dynamic jobsessions, ProtectionJob job, ref List<Session> sessions)
        {
            foreach (var session in jobsessions["sessions"])
            {
                // The comparison ignores case, so "running" also passes, while any other status
                // skips the session.
                if (String.Compare(session["status"], "RUNNING", true) != 0) continue;
                Session sess = new Session();
                sess.id = session["id"];

                sess.start = Convert.ToInt64(session["start"]);
                sess.duration = Convert.ToInt64(session["duration"]);
                sess.expirationTime = Convert.ToInt64(session["expirationTime"]);

                // Only the href strings of the statistics, log and csv links are kept.
                sess.statistics = session["links"]["statistics"]["href"];
                sess.log = session["links"]["log"]["href"];
                sess.csv = session["links"]["csv"]["href"];

                sessions.Add(sess);

                InProgressBackupJob inBackup = new InProgressBackupJob();
                inBackup.Key = sess.id;
                inBackup.ProprietaryLevel = defaultLevelName;
                // Level code and canonical name both come from the BackupLevelNameMap entry for
                // defaultLevelName.
                inBackup.LevelCode = BackupLevelNameMap[inBackup.ProprietaryLevel].LevelCode;
                inBackup.CanonicalLevel = BackupLevelNameMap[inBackup.ProprietaryLevel].CanonicalName;
                inBackup.Description = job.description;
                inBackup.ClientName = noClient;
                inBackup.TargetName = job.subType;
                inBackup.StartDateTime = sess.start;
                // Queued and group times reuse the session start.
                inBackup.QueuedDateTime = sess.start;
                inBackup.ExpirationDate = sess.expirationTime;
                // Integer division drops the remainder, so a duration of 12345 gives 12 seconds.
                inBackup.BackupDurationSeconds = sess.duration/1000;
                inBackup.ByteCount = 0;
                inBackup.Status = "Running";
                inBackup.GroupDateTime = sess.start;
                inBackup.GroupDuration = inBackup.BackupDurationSeconds;
                inBackup.PolicyName = job.policyName;

                // The first entry stored for an id is kept, while a repeated id is still appended
                // to sessions.
                if (!_inProgressBackupJobs.ContainsKey(inBackup.Key))
                {
                    _inProgressBackupJobs.Add(inBackup.Key, inBackup);
                }
            }
        }

    }
}
