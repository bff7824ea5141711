/*
 * Holds one vRanger backup job row and turns it into the values the repository uses. Populate
 * reads named columns from an open SqlDataReader and converts the four job and group times from
 * the given zone to UTC. It then fixes up the level and target, computes the byte count, the file
 * count and both durations, and maps the status text to an error code and ErrorSet. Dump logs the
 * result at debug level, so it is meaningful only after Populate.
 */
using System;
using System.Linq;
using Selrifen.ManagedAPI;

namespace vRanger.vRangerFetch
{
    class vRangerBackupData
    {
        // Return fields
        #region data
        public String jobname { get; set; }		// jobname;
        public String jobtype { get; set; }	    // jobtype;
        public String host { get; set; }		// host;
        public String type { get; set; }			// type;
        public String level { get; set ; }      // level;
        public String client { get; set; }	    // client;
        public String target { get; set; }		// device;
        public String status { get; set; }		// status;
        public String megabytes { get; set; }	// level_backup_size;
        public DateTime startdatetime { get; set; }	// start_time;
        public DateTime enddatetime { get; set; }        // end_time;
        public String vmuuid { get; set; }		// vmuuid;

        public String error { get; set; }           // error_message;
        
        public String description { get; set; }	// description;
        
        /// <summary>
        /// groupdatetimeLocalTime holds the parsed GroupDateTime before conversion, because only
        /// groupdatetime is converted to UTC later in Populate.
        /// </summary>
        public DateTime groupdatetime { get; set; }
        public DateTime groupdatetimeLocalTime { get; set; }
        public DateTime groupenddatetime { get; set; }
        public String groupid { get; set; }

        public int filecount { get; set; } // 1 per client (we do not have file info)
        public long bytecount { get; set; }	// bytes * 1048576;
        public long jobduration { get; set; } // endtime - starttime
        public long groupduration { get; set; }

        public int errorcount { get; set; }	// 1
        public String proprietaryerror { get; set; }
        public ErrorSet errorset { get; set; }
        #endregion

        /// <summary>
        /// The duration fields print as TimeSpan differences, so a five-minute group prints as
        /// "00:05:00s".
        /// </summary>
        public void Dump()
        {
            Logger.LogDebug("Level:  {0}", this.level);
            Logger.LogDebug("Client: {0}\tDescription: {1}", this.client, this.description);
            Logger.LogDebug("VmUUID: {0}", this.vmuuid);
            Logger.LogDebug("Group:  {0} UTC -- {1} UTC -- {2}s -- {3}", this.groupdatetime, this.groupenddatetime, this.groupenddatetime - this.groupdatetime, this.groupid);
            Logger.LogDebug("Job:    {0} UTC -- {1} UTC -- {2}s -- {3}", this.startdatetime, this.enddatetime, this.enddatetime - this.startdatetime, this.description);
            Logger.LogDebug("Bytes:  {0}", this.bytecount);
            Logger.LogDebug("Target: {0}", this.target);
            Logger.LogDebug("Status: {0} -- {1}", this.status, this.error);
            Logger.LogDebug("-------------------------------------------------------------");
        }

        /// <summary>
        /// The reader must already be on a row that has every column named here; GetOrdinal throws
        /// for a missing column name.
        /// </summary>
        public void Populate(System.Data.SqlClient.SqlDataReader reader, TimeZoneInfo timeZone)
        {
            Logger.LogInfo("Populating (parsing) a vRanger backup job...");
            jobname = reader[reader.GetOrdinal("JobName")].ToString();
            // jobtype and type are both read from the Type column, so they always start out equal.
            jobtype = reader[reader.GetOrdinal("Type")].ToString();
            this.host = reader[reader.GetOrdinal("Host")].ToString();
            this.type = reader[reader.GetOrdinal("Type")].ToString();
            this.level = reader[reader.GetOrdinal("ProprietaryLevel")].ToString();
            this.client = reader[reader.GetOrdinal("Client")].ToString();
            Logger.LogInfo("Job client is: " + this.client);
            this.target = reader[reader.GetOrdinal("Target")].ToString();
            Logger.LogDebug("Job target is: " + this.target);
            this.status = reader[reader.GetOrdinal("Status")].ToString();
            this.megabytes = reader[reader.GetOrdinal("Megabytes")].ToString();
            // DateTime.Parse runs on the column text, so a NULL start or end time, which reads as
            // an empty string, throws FormatException.
            this.startdatetime = DateTime.Parse(reader[reader.GetOrdinal("starttime")].ToString());
            this.enddatetime = DateTime.Parse(reader[reader.GetOrdinal("endtime")].ToString());
            this.vmuuid = reader[reader.GetOrdinal("VmUuid")].ToString();
            this.error = reader[reader.GetOrdinal("error")].ToString();
            this.description = reader[reader.GetOrdinal("Description")].ToString();
            Logger.LogInfo("Job description is: " + this.description);
            this.groupdatetime = DateTime.Parse(reader[reader.GetOrdinal("GroupDateTime")].ToString());
            this.groupdatetimeLocalTime = DateTime.Parse(reader[reader.GetOrdinal("GroupDateTime")].ToString());

            string groupEndDateTimeRaw = reader[reader.GetOrdinal("GroupEndDateTime")].ToString();
            // A NULL GroupEndDateTime reads as an empty string; the end is then set to the group
            // start, so groupduration comes out as 0.
            if (String.IsNullOrEmpty(groupEndDateTimeRaw))
            {
                Logger.LogInfo($"Job with description {this.description} has null GroupEndDateTime");

                // Use end datetime with same value as group start datetime
                this.groupenddatetime = this.groupdatetime;
            }
            else
            {
                this.groupenddatetime = DateTime.Parse(groupEndDateTimeRaw);
            }

            this.groupid = reader[reader.GetOrdinal("GroupId")].ToString();

            // The parsed values have no zone attached, so they are read as times in timeZone;
            // 10:00 in a UTC+2 zone becomes 08:00 UTC.
            this.startdatetime = TimeZoneInfo.ConvertTimeToUtc(this.startdatetime, timeZone);
            this.enddatetime = TimeZoneInfo.ConvertTimeToUtc(this.enddatetime, timeZone);
            this.groupdatetime = TimeZoneInfo.ConvertTimeToUtc(this.groupdatetime, timeZone);

            this.groupenddatetime = TimeZoneInfo.ConvertTimeToUtc(this.groupenddatetime, timeZone);

            //
            // h) Type::varchar(15) not null -- Backup type of this tier. Valid values are "Full", "Differential", "Incremental", "Synthetic Full", and "Cumulative Incremental"
            //
            if (this.type == "Restore")
            {
                // Restore and Replication jobs replace whatever ProprietaryLevel held with their
                // type name.
                this.level = "Restore";
            }
            else if (this.type == "Replication")
            {
                this.level = "Replication";
            }

            //
            // i) Level::varchar(40) not null -- CASE WHEN isnull(a.Level,'')='' THEN 'Unknown' ELSE a.Level END
            //
            if (this.level.Length == 0)
            {
                // This check runs after the type override, so only jobs of other types with an
                // empty level become "Unknown".
                this.level = "Unknown";
            }

            //
            // a) fileCount Int -- SELECT 1
            //
            this.filecount = 1;

            //
            // g) Target::varchar(255) not null -- MediaSetName from the archive, or in its absence - VaultName
            //
            if (this.target.Length == 0)
            {
                // A job with no target counts as zero files and gets the target "Unknown"; every
                // other job counts as one file.
                this.filecount = 0; // set file count to 0
                this.target = "Unknown";
            }

            //
            // b) byteCount Bigint -- Megabytes * 1048576 (and rounded to whole number - "ROUND(a.Megabytes,0)")
            //
            this.bytecount = 0;
            if (this.megabytes.Length != 0)
            {
                // Megabytes must be whole-number text: "12" gives 12 × 1048576 = 12582912 bytes,
                // while "12.5" makes Int64.Parse throw. An empty value leaves the count at 0.
                this.bytecount = 1048576L * Int64.Parse(this.megabytes);
            }
            Logger.LogDebug("Job bytecount is: " + this.bytecount.ToString());

            // jobdrawtion
            this.jobduration = SelrifenUtils.ToSelrifenDate(this.enddatetime) - SelrifenUtils.ToSelrifenDate(this.startdatetime);
            // groupduration
            this.groupduration = SelrifenUtils.ToSelrifenDate(this.groupenddatetime) - SelrifenUtils.ToSelrifenDate(this.groupdatetime);

            // These are defaults, but every switch branch below overwrites all four error fields,
            // including the default branch.
            this.errorcount = 1;
            this.proprietaryerror = "QBOC9999";
            this.errorset = ErrorSet.BACKUP_UNKNOWN_ERROR;

            // The comparison is exact and case-sensitive, so any other spelling falls through to
            // the unknown-status branch.
            switch (this.status)
            {
                case "Aborted":
                    this.error = "Backup aborted.";
                    this.proprietaryerror = "QBOC0002";
                    this.errorset = ErrorSet.BACKUP_SOFTWARE_ERROR;
                    this.errorcount = 1;
                    break;

                case "Canceled":
                    this.error = "Backup canceled.";
                    this.proprietaryerror = "QBOC0003";
                    this.errorset = ErrorSet.BACKUP_SOFTWARE_ERROR;
                    this.errorcount = 1;
                    break;

                // Failed maps to ErrorSet.BACKUP_GROUP_ERROR, while Aborted and Canceled map to
                // ErrorSet.BACKUP_SOFTWARE_ERROR.
                case "Failed":
                    this.error = "Backup failed.";
                    this.proprietaryerror = "QBOC0001";
                    this.errorset = ErrorSet.BACKUP_GROUP_ERROR;
                    this.errorcount = 1;
                    break;

                case "Success":
                    // Success is the only status that sets errorcount to 0.
                    this.errorcount = 0;
                    this.errorset = ErrorSet.BACKUP_NOT_AN_ERROR;
                    this.error = "No errors";
                    this.proprietaryerror = "QBOC0000";
                    break;

                case "Unknown":
                default:
                    this.error = "Unknown status of backup.";
                    this.proprietaryerror = "QBOC0004";
                    this.errorset = ErrorSet.BACKUP_UNKNOWN_ERROR;
                    this.errorcount = 1;
                    break;
            }

            Logger.LogDebug("Job errorcount is: " + this.errorcount.ToString());
            Logger.LogDebug("Job errorset is: " + this.errorset.ToString());
        }
    }
}
