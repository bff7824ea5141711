/*
 * Evaluates storage alerts for one alert configuration and, when the conditions hold, stores an
 * alert record or mails the recipients. CalculateAlert reads storage rows from the DAL, filters
 * them by the saved report's criteria and keeps only the newest pulled snapshot. It then checks
 * each media pool's remaining device capacity against a GB or percent threshold and collects
 * signaled states into the current AlertStorageImpl, which is saved as XML. CalculateAlertForUsed
 * instead runs one specific saved report as a binary stream, queues one mail per record and saves
 * a short XML alert. Both first set the start and end dates, skip when the latest stored alert
 * falls on the same UTC day as the end date, and call SetLatestCompletionDate, which persists the
 * date that later runs read back.
 */
using Entities;
using Entities.Reports;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

using BLL;
using BLL.Reports;
using BLL.Mailing;

using DAL;

using Common;
using Entities.Reports.Enums;
using Common.Enums;
using Common.AsyncCallbackProcessor;
using System.Collections;
using Entities.StandardClasses;
namespace BLL.Alerting
{
	/// <summary>
	/// Storage-specific alert configuration whose currentAlert is always an AlertStorageImpl, so
	/// signaled states accumulate on that one object during a run.
	/// </summary>
	internal class StorageAlertConfig : AlertConfigImpl
	{
		/// <summary>
		/// Bytes in one gibibyte (1073741824); the mail body shows sizes above this in GB and all
		/// others in MB.
		/// </summary>
		private static readonly decimal GB_bytes = 1024m * 1024m * 1024m;

		public StorageAlertConfig(AlertConfig originalAlertConfig) : base(originalAlertConfig)
		{
			// init base class properties
            this.ColumnIndexes = new Dictionary<string, int>() { { "requestid", -1 }, { "serverid", -1 }, { "operation type", -1 }, { "status", -1 }, { "last error", -1 }, { "finished", -1 } };
            // Created here so that the cast in CurrentStorageAlert succeeds for the lifetime of
            // this configuration.
            this.currentAlert = new AlertStorageImpl(this);
        }

		/// <summary>
		/// Unchecked cast: if currentAlert is ever replaced by another IAlert type, this throws
		/// InvalidCastException.
		/// </summary>
		private AlertStorageImpl CurrentStorageAlert => (AlertStorageImpl)this.currentAlert;

        /// <summary>
        /// Writes into the dictionary returned by getSavedReport and returns it, setting a custom
        /// range from AlertStartUtc to AlertEndUtc; the two Find methods must have run first or the
        /// range is stale.
        /// </summary>
        private Dictionary<string, QueryCriteriaItem> UpdateCriteriaSet()
        {
            Dictionary<string, Entities.QueryCriteriaItem> criteriaSet = this.getSavedReport().criteria;
            DateTime fromDate = this.AlertStartUtc;
            DateTime toDate = this.AlertEndUtc;
            SetCriteria(criteriaSet, "AlertConfigId", this.AlertConfigId);
            SetCriteria(criteriaSet, "DateRangeType", "Custom");
            SetCriteria(criteriaSet, "FromDatetime", fromDate);
            SetCriteria(criteriaSet, "ToDatetime", toDate);
            SetCriteria(criteriaSet, "TimeZone", 76);

            return criteriaSet;
        }

        /// <summary>
        /// Returns true only when the report stream produced at least one record and a short alert
        /// was stored; every early exit returns false without updating the completion date.
        /// </summary>
        public bool CalculateAlertForUsed()
        {

            Log.Info("Starting alert calculation for: " + this.AlertName);
            Log.Info("Calculation type = " + this.CalculationType);
            Log.Info("Value to flag  = " + this.SignalIfLessThanCount);
            AlertStorageImpl lAlert = this.CurrentStorageAlert;
            if (lAlert == null)
                return false;

            // Start and end must be computed before the same-day check below, which compares
            // against AlertEndUtc.
            this.FindAlertStartDateUtc();
            this.FindAlertEndDateUtc();

            // start setup data
            // determine latest completion date for this alert
            AlertStorage lastAlert = AlertsStorageDAL.Instance.GetLatestStorageAlert(lAlert.AlertConfigId);
            if (lastAlert != null)
            {
                // Only the date parts are compared, so a second run on the same UTC day stops here
                // even if the times differ.
                if (lastAlert.InsertionTimeUtc.Date == this.AlertEndUtc.Date)
                {
                    return false;
                }
            }

            var savedReport = Reports.SavedReportBLL.GetSavedReportById(this.SavedReportId);

            Report report = ReportBLL.GetReportById(savedReport.reportderivedtype_id);
            // The run continues only when the saved report derives from the report with this exact
            // GUID.
            Guid reportUsageItemsGuid = new Guid("50682C6D-74FD-4D20-B90B-3244F2527301");

            if (report.GUID != reportUsageItemsGuid)
                return false;

            var criteriaSet = savedReport.criteria;
            // Here SignalIfMoreThanCount is passed as the percent threshold and
            // SignalIfLessThanCount as a day count, e.g. 30 sets FromDatetime to 30 days before
            // now.
            SetCriteria(criteriaSet, "IsAlert", true);
            SetCriteria(criteriaSet, "PercentOver", this.SignalIfMoreThanCount);
            SetCriteria(criteriaSet, "FromDatetime", DateTime.UtcNow.AddDays(-this.SignalIfLessThanCount));

            // Get the Report data
            //Get the report data from id
            Stream reportDataStream = ReportBLL.GetReportDataStreamAsync(report.GUID,
                criteriaSet,
                Guid.NewGuid(),
                AlertGenerationBLL.UnzonedClientsVisible(this),
                AlertGenerationBLL.GetReportSecurityContext(this),
                identity: null, Common.Enums.EReportDataActionType.Pull, savedReport: new string[] { "0", "" }).GetAwaiter().GetResult();

            bool hasData = false;

            // The stream layout read below is an Int32 column count, one type byte per column, one
            // name string per column, then records until the stream ends; disposing the reader
            // also closes the stream.
            using (BinaryReader bin = new BinaryReader(reportDataStream))
            {
                int colCount = bin.ReadInt32();

                // A zero or negative column count throws instead of returning false.
                if (colCount <= 0)
                    throw new ApplicationException("colCount is zero");

                byte[] types = bin.ReadBytes(colCount);

                int bucketIdIndex = -1;
                int storageUnitIdIndex = -1;
                int serverIdIndex = -1;
                int serverNameIndex = -1;
                int sizeIndex = -1;

                List<AlertStorageReportData> listOfAlertData = new List<AlertStorageReportData>();

                for (int i = 0; i < colCount; ++i)
                {
                    string name = bin.ReadString();
                    // Unnamed columns become "Column 1", "Column 2" and so on, which never match
                    // the required names.
                    name = (name == "") ? ("Column " + (i + 1)) : name;

                    // Matching is on lower-case invariant text, so header casing in the report
                    // does not matter.
                    string colname = name.ToLowerInvariant();
                    switch (colname)
                    {
                        case "bucket id":
                            bucketIdIndex = i;
                            break;

                        case "storage unit":
                            storageUnitIdIndex = i;
                            break;

                        case "server_id":
                            serverIdIndex = i;
                            break;

                        case "server":
                            serverNameIndex = i;
                            break;

                        case "size":
                            sizeIndex = i;
                            break;

                        default:
                            break;
                    }
                }

                // All five columns are required; if any is missing nothing is mailed and the
                // completion date is left unchanged.
                if (bucketIdIndex == -1 || storageUnitIdIndex == -1 || serverIdIndex == -1 || serverNameIndex == -1 || sizeIndex == -1)
                {
                    return false;
                }

                //Send the mail message
                string[] email;
                // Recipients are parsed only after the columns have been validated; an empty list
                // ends the run with false.
                try
                {
                    email = Utils.SplitEmailString(this.AlertEmails);
                }
                catch (Utils.EmptyEmailException)
                {
                    Log.Info("Email address list is empty, not sending email");
                    return false;
                }
                catch (Exception ex)
                {
                    Log.Info("Exception parsing e-mails: " + ex.Message);
                    throw ex;
                }
                
                // The loop has no other exit: it ends only when ReadRecord throws
                // EndOfStreamException.
                for (;;)
                {
                    object[] values;

                    try
                    {
                        values = ReportStream.ReadRecord(bin, types);
                    }
                    catch (EndOfStreamException)
                    {
                        break;
                    }

                    hasData = true;

                    // These unboxing casts require the values to be exactly int, string and Int64;
                    // any other boxed type throws InvalidCastException.
                    int bucketId = (int)values[bucketIdIndex];
                    int serverId = (int)values[serverIdIndex];

                    string bucketName = (string)values[storageUnitIdIndex];
                    string serverName = (string)values[serverNameIndex];

                    decimal size = (decimal)(Int64)values[sizeIndex];

                    Guid callbackId = Guid.NewGuid();

                    // The variable named subject accumulates the message body text, while
                    // subjectFormat becomes the actual mail subject.
                    string subject = "";
                    string subjectFormat = "Alert: Cloud utilization increases more than {0} % for last {1} days";
                    
                    subject += "Received alert for \"" + this.AlertName + "\" at " + DateTime.Now.ToString() + "  " + System.TimeZone.CurrentTimeZone.StandardName + ".\r\n";
                    StringBuilder lbody = new StringBuilder();
                    lbody.AppendLine("Backup Server: " + serverName);
                    lbody.AppendLine("Bucket Name: " + bucketName);
                    // A size of 3221225472 bytes prints "Size (GB): 3"; exactly 1073741824 is not
                    // greater than GB_bytes, so it prints "Size (MB): 1024".
                    if (size > GB_bytes)
                        lbody.AppendFormat(string.Format("Size (GB): {0:0.##}", size / GB_bytes));
                    else
                        lbody.AppendFormat(string.Format("Size (MB): {0:0.##}", size / (1024 * 1024)));
                    // AppendFormat adds no line break, so this ends the size line.
                    lbody.AppendLine();

                    subject += ("\n\r\n" + lbody.ToString() + "\n\n" + this.AlertEmailMessage + "\r\n\r\n");

                    // With SignalIfMoreThanCount 20 and SignalIfLessThanCount 7 the subject reads
                    // "more than 20 % for last 7 days".
                    subjectFormat = string.Format(subjectFormat, this.SignalIfMoreThanCount, this.SignalIfLessThanCount);

                    // Each record queues its own mail under a fresh callback id, and this loop
                    // does not wait for delivery.
                    AsyncCallbackProcessor.Instance.ExecMethod(
                        new StorageAlertGenerateBLL.MailStorageAlertAsyncDelegate(MailingBLL.MailMessage),
                        callbackId,
                        subjectFormat, subject, email);
                }              
            }

            // With an empty stream, no alert is stored and the completion date is not advanced.
            if (!hasData)
                return false;

            lAlert.InsertionTimeUtc = this.AlertEndUtc;

            // The short XML form is saved through AddStorageUsedAlert, unlike the full form that
            // CalculateAlert saves.
            string xmlForUsed = lAlert.BuildShortXMLPresentation();

            Log.Info("Alert XML presentation: " + xmlForUsed);
            lAlert.AlertStorageId = AlertsStorageDAL.Instance.AddStorageUsedAlert(xmlForUsed);

            SetLatestCompletionDate();

            return true;
        }

		// Main function that does the alert calculation for storage specific data
		public override bool CalculateAlert()
		{
			// Returns true only when at least one media pool signaled and the alert XML was
			// stored.
			Log.Info("Starting alert calculation for: " + this.AlertName);
			Log.Info("Calculation type = " + this.CalculationType);
			Log.Info("Value to flag  = " + this.SignalIfLessThanCount);
			AlertStorageImpl lAlert = this.CurrentStorageAlert;
			if (lAlert == null)
				return false;

            // Determine the Start Date Utc, to generate the alert for
            // last alert of this alert configuration was optained

            this.FindAlertStartDateUtc();
            // Both dates feed UpdateCriteriaSet and the same-day check, so they must be set before
            // either runs.
            this.FindAlertEndDateUtc();

            // start setup data
            // determine latest completion date for this alert
            AlertStorage lastAlert = AlertsStorageDAL.Instance.GetLatestStorageAlert(lAlert.AlertConfigId);
            if (lastAlert != null)
            {
                if (lastAlert.InsertionTimeUtc.Date == this.AlertEndUtc.Date)
                {
                    return false;
                }
            }

            Dictionary<string, QueryCriteriaItem> criteriaSet = UpdateCriteriaSet();
            // A missing criteria key gives an empty list, which FilterStorageData treats as no
            // filter on that dimension; the Cast requires the stored values to be boxed ints.
            List<int> serversFilter = criteriaSet.ContainsKey("BackupServers") ? criteriaSet["BackupServers"].Values.Cast<int>().ToList() : new List<int>();
            List<int> clientsFilter = criteriaSet.ContainsKey("BackupClients") ? criteriaSet["BackupClients"].Values.Cast<int>().ToList() : new List<int>();
            List<int> poolsFilter = criteriaSet.ContainsKey("MediaPools") ? criteriaSet["MediaPools"].Values.Cast<int>().ToList() : new List<int>();
            List<int> groupsFilter = criteriaSet.ContainsKey("MediaGroups") ? criteriaSet["MediaGroups"].Values.Cast<int>().ToList() : new List<int>();
            List<int> zonesFilter = criteriaSet.ContainsKey("Zones") ? criteriaSet["Zones"].Values.Cast<int>().ToList() : new List<int>();

            // Only the server and client lists and the start date reach the DAL query; pools,
            // groups and zones are applied in memory afterwards.
            List<AlertStorageReportData> listOfAlertData = AlertStorageReportDataDAL.Instance.GetAlertStorageDataV2(serversFilter, clientsFilter, AlertStartUtc);

            if (listOfAlertData.Count == 0)
            {
                return false;
            }

            // Requires at least one row inserted on or after the day of the last completion;
            // otherwise the run stops without advancing the completion date.
            if (!listOfAlertData.Where(d => d.InsertedDate >= LatestCompletiondateUtc.Date).Any())
            {
                return false;
            }

            listOfAlertData = FilterStorageData(listOfAlertData, serversFilter, clientsFilter, poolsFilter, groupsFilter, zonesFilter);

            if (!listOfAlertData.Any())
            {
                return false;
            }


            // Seed for state ids, which CalcAlertState decrements, so signaled states get -2, -3
            // and so on, distinct within this run.
            int alertStateId = -1;

            // Distinct nullable pool ids; rows without a pool form their own group, because the
            // lifted == matches null with null.
            var groupedMediaPools =
                listOfAlertData.Select(
                    d => d.MediapoolId).
                    Distinct().
                    ToList();

            foreach (var poolId in groupedMediaPools)
            {
                // Each pool gets a fresh unsignaled state, and the running id is threaded from one
                // call to the next.
                alertStateId = CalcAlertState(lAlert,
                                              alertStateId,
                                              listOfAlertData.Where(d => d.MediapoolId == poolId),
                                              new AlertStorageState { MediapoolId = poolId, Signaled = false });
            }

            // Runs whether or not any pool signaled, so the next run's start date and InsertedDate
            // checks move forward even when nothing is stored.
            SetLatestCompletionDate();

            if (!lAlert.States.Any())
            {
                return false;
            }

            lAlert.InsertionTimeUtc = this.AlertEndUtc;

			// The full XML form includes the collected States, which is why the empty-States case
			// returned above.
			string xml = lAlert.BuildXMLPresentation();

			Log.Info("Alert XML presentation: " + xml);
			lAlert.AlertStorageId = AlertsStorageDAL.Instance.AddStorageAlert(xml);
			Log.Info("AlertId: " + lAlert.AlertStorageId);

			return true;
		}

		/// <summary>
		/// Groups the rows by pulled date and pool, sums Byteusage per group and, in each group,
		/// tests devices in ascending remaining capacity; the first device that meets the threshold
		/// adds the state and ends that group. Because FilterStorageData keeps a single PulledDate,
		/// each pool normally yields one group here.
		/// </summary>
		private int CalcAlertState(AlertStorageImpl alertInProgress, int stateId, IEnumerable<AlertStorageReportData> dataSeriesIn, AlertStorageState state)
		{
			// With no rows the id passes through unchanged.
			if (!dataSeriesIn.Any())
                return stateId;

            // A missing capacity becomes -1 with Remain -1; such devices are dropped later by the
            // Capacity > 0 test.
            var poolsData = (from d in dataSeriesIn
                             group d by new { d.PulledDate, d.MediapoolId }
                                 into g
                                 select new
                                 {
                                     g.Key.PulledDate,
                                     g.Key.MediapoolId,
                                     Byteusage = g.Sum(d => d.Byteusage),
                                     CapacitiesPair = g.Select(x => new
                                     {
                                         x.ServerId,
                                         x.ClientId,
                                         x.MediagroupId,
                                         x.ZoneId,
                                         Capacity = x.Capacity ?? -1,
                                         Utilisation = x.Utilization,
                                         Remain = (x.Capacity.HasValue ? x.Capacity.Value - x.Utilization : -1)
                                     }).ToList()
                                 }).OrderBy(g => g.PulledDate).ToList();

            foreach (var poolData in poolsData)
            {
                // Smallest remaining capacity first, so the fullest device is tested before the
                // others.
                var candidateDevices = (from d in poolData.CapacitiesPair
                                        where d.Capacity > 0
                                        select d).OrderBy(p => p.Remain);
                foreach (var capacityPair in candidateDevices)
                {
                    decimal remainCapacity = capacityPair.Remain;
                    // When a device reports no utilization, remaining space is taken from the
                    // pool's summed usage instead: capacity 100 GB with pool usage 95 GB leaves 5
                    // GB.
                    if (capacityPair.Utilisation <= 0)
                    {
                        remainCapacity = capacityPair.Capacity - poolData.Byteusage;
                    }

                    // A negative remainder is skipped rather than signaled.
                    if (remainCapacity < 0)
                        continue;


                    switch (this.CalculationType)
                    {
                        case "storage_threshold_gb":

                            // Remaining bytes are converted to GiB as a decimal: 5 GiB remaining
                            // with a threshold of 10 gives 5 <= 10, so the state is signaled.
                            if (remainCapacity / (1024 * 1024 * 1024) <= this.SignalIfLessThanCount)
                            {
                                state.Signaled = true;
                                state.Byteusage = remainCapacity;
                            }
                            break;

                        case "storage_threshold_percent":

                            // Remaining share of this device's capacity: 20 remaining of 200 gives
                            // 10, signaled when the threshold is 10 or more.
                            decimal percentage = (remainCapacity / capacityPair.Capacity) * 100;
                            if (percentage <= this.SignalIfLessThanCount)
                            {
                                state.Signaled = true;
                                state.Percent = percentage;
                            }
                            break;

                        // Any other calculation type never signals, so no state is added.
                        default:
                            break;
                    }

                    if (state.Signaled)
                    {
                        // Pre-decrement: with a seed of -1 the first signaled state gets -2.
                        state.AlertStorageStateId = --stateId;
                        state.InsertionTimeUtc = this.AlertEndUtc;
                        state.MediapoolId = poolData.MediapoolId;
                        state.ServerId = capacityPair.ServerId;

                        state.ClientId = capacityPair.ClientId;
                        state.ZoneId = capacityPair.ZoneId;
                        state.MediagroupId = capacityPair.MediagroupId;

                        state.Total = capacityPair.Capacity;
                        alertInProgress.States.Add(state);
                        // Stops scanning devices for this snapshot once one has signaled.
                        break;
                    }
                }
            }

			return stateId;
		}

		/// <summary>
		/// Keeps a row only when, for every non-empty filter list, the row has a value in that
		/// list; a null value fails any non-empty filter. The survivors are then reduced to the
		/// newest PulledDate found among rows inserted since the completion day.
		/// </summary>
		private List<AlertStorageReportData> FilterStorageData(
				List<AlertStorageReportData> listOfAlertData,
				List<int> servers,
				List<int> clients,
				List<int> pools,
				List<int> groups,
				List<int> zones)
		{
			List<AlertStorageReportData> listOfFilteredAlertToBase = new List<AlertStorageReportData>();

			foreach (var d in listOfAlertData)
			{
                if (servers.Any())
                {
                    if (!d.ServerId.HasValue || !servers.Contains(d.ServerId.Value))
                    {
                        continue;
                    }

                }

                if (clients.Any())
                {
                    if (!d.ClientId.HasValue || !clients.Contains(d.ClientId.Value))
                    {
                        continue;
                    }                  
                }

                if (pools.Any())
                {
                    if (!d.MediapoolId.HasValue || !pools.Contains(d.MediapoolId.Value))
                    {
                        continue;
                    }
                }

                if (groups.Any())
                {
                    if (!d.MediagroupId.HasValue || !groups.Contains(d.MediagroupId.Value))
                    {
                        continue;
                    }                    
                }
                
                if (zones.Any())
                {
                    if (!d.ZoneId.HasValue || !zones.Contains(d.ZoneId.Value))
                    {
                        continue;
                    }
                   
                }

                listOfFilteredAlertToBase.Add(d);
            }
            List<AlertStorageReportData> output;

            // When no filtered row is recent enough, the result is empty and the caller stops.
            if (listOfFilteredAlertToBase.Where(d => d.InsertedDate >= LatestCompletiondateUtc.Date).Count() == 0)
            {
                output = new List<AlertStorageReportData>();
            }
            else
            {
                // The newest date is chosen among recent rows only, but the next line keeps every
                // filtered row with that PulledDate, whatever its InsertedDate.
                DateTime latestPooledDate = listOfFilteredAlertToBase.Where(d => d.InsertedDate >= LatestCompletiondateUtc.Date).Max(d => d.PulledDate);
                listOfFilteredAlertToBase = listOfFilteredAlertToBase.Where(d => d.PulledDate == latestPooledDate).ToList();
                output = listOfFilteredAlertToBase;
            }
            return output;
		}

        /// <summary>
        /// Takes the earlier of now minus the configured period and the last completion date: with
        /// 7 days and a completion 10 days ago the start is 10 days ago, and with a completion 3
        /// days ago it is 7 days ago.
        /// </summary>
        public override void FindAlertStartDateUtc()
        {
            int storageAlertPeriod = GetStorageAlertPeriodInDays();
            this.AlertStartUtc = DateTime.UtcNow.AddDays(-storageAlertPeriod);

            // Adjust start date per LatestCompletionDate        
            if (DateTime.Compare(LatestCompletiondateUtc, DateTime.MinValue) == 0 || DateTime.Compare(LatestCompletiondateUtc, (DateTime)SqlDateTime.MinValue) == 0)
            {
                // Never calculated - start from the beginning
            }
            else if (LatestCompletiondateUtc < this.AlertStartUtc)
                this.AlertStartUtc = LatestCompletiondateUtc;
        }
        /// <summary>
        /// Reads StorageAlertReportDays: a missing or empty value and any value of zero or below
        /// give 7, while non-numeric text throws.
        /// </summary>
        private static int GetStorageAlertPeriodInDays()
        {
            int storageAlertPeriod = 7; // default

            string storageAlertPeriodString = ConfigParamDAL.GetConfigParam("StorageAlertReportDays");
            if (!String.IsNullOrEmpty(storageAlertPeriodString))
            {
                if (!Int32.TryParse(storageAlertPeriodString, out storageAlertPeriod))
                {
                    throw new Exception("StorageAlertReportDays: Failed to parse number: " + storageAlertPeriodString);
                }

                // Validate the values as they may have been edited
                if (storageAlertPeriod <= 0)
                    storageAlertPeriod = 7;
            }

            return storageAlertPeriod;
        }

        /// <summary>
        /// Returns the same AlertStorageImpl whose States the calculation filled.
        /// </summary>
        public override Entities.IAlert GetAlert()
        {
            return currentAlert;
        }
        /// <summary>
        /// Copies AlertEndUtc into LatestCompletiondateUtc and persists the configuration, which
        /// the next run's start date and InsertedDate checks depend on.
        /// </summary>
        public void SetLatestCompletionDate()
        {
            LatestCompletiondateUtc = this.AlertEndUtc;
            AlertConfigBLL.UpdateAlertConfig(this, null, null);
        }
    }
}
