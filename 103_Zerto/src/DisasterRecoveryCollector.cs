/*
 * Drives one collection pass against a Zerto server through DataPulls_Rest, whose constructors
 * call Authenticate right away, so building this object already opens the session. The caller sets
 * StartTime, EndTime and LastServerDates first. CaptureDisasterRecoveryData and
 * CollectDisasterRecoveryData each copy those values into a fresh ZertoDataCollector that wraps
 * the shared DataPulls_Rest. Capture hands a path to the collector's capture steps. Collect reads
 * alerts, events, VPGs and replication spans, either live or from a playback path, and converts
 * them into the lists exposed as properties. Every step runs in its own try block except the span
 * fetch in Collect, so one failing step only logs a warning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using static Selrifen.ManagedAPI.Repository;
namespace Zerto
{
    /// <summary>
    /// Driver class that controls the pulls and pushes data into the repository
    /// </summary>
    class DisasterRecoveryCollector
    {
        /// <summary>
        /// StartTime and EndTime bound the window given to the data collector as StartTimeLcd and
        /// EndTime. They are copied at the start of each capture or collect call, so they must be
        /// set before that call.
        /// </summary>
        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }
        
        /// <summary>
        /// Copied as is into the collector's ServerDates on every pass.
        /// </summary>
        public DrDates LastServerDates { get; set; }

        public string Version { get; set; }
        
        /// <summary>
        /// The result lists below are created once per instance and only ever appended to. A second
        /// CollectDisasterRecoveryData call therefore adds to what the first call left behind.
        /// </summary>
        private List<DrReplicationSpan> _managedSpans = new List<DrReplicationSpan>();
        public List<DrReplicationSpan> ReplicationSpans
        {
            get { return _managedSpans; }
        }

        private List<DrAlert> _managedAlerts = new List<DrAlert>();
        public List<DrAlert> Alerts
        {
            get { return _managedAlerts; }
        }

        private List<DrEvent> _managedEvents = new List<DrEvent>();
        public List<DrEvent> Events
        {
            get { return _managedEvents; }
        }

        private List<ZertoVpgStatus> _vpgStatusList = new List<ZertoVpgStatus>();
        public List<ZertoVpgStatus> VpgStatusList
        {
            get { return _vpgStatusList; }
        }

        private List<DrState> _managedStates = new List<DrState>();
        public List<DrState> States
        {
            get { return _managedStates; }
        }

        private List<DrStateData> _managedStateData = new List<DrStateData>();
        public List<DrStateData> StateData
        {
            get { return _managedStateData; }
        }

        /// <summary>
        /// _restDataCollector is built and authenticated in the constructor and is shared by every
        /// pass. _dataCollector is replaced on each capture or collect call and stays null until
        /// the first one.
        /// </summary>
        private DataPulls_Rest _restDataCollector;
        private ZertoDataCollector _dataCollector;

        public DisasterRecoveryCollector(String serverName)
        {
            _restDataCollector = new DataPulls_Rest(serverName);
        }

        public DisasterRecoveryCollector(String serverName, String userName, String password, String port)
        {
            _restDataCollector = new DataPulls_Rest(serverName, userName, password, port);
        }

        public DisasterRecoveryCollector(String consoleURL, String userName, String password, String clientId, int retryWaitTimeoutSeconds, int retryCount)
        {
            _restDataCollector = new DataPulls_Rest(consoleURL, userName, password, clientId, retryWaitTimeoutSeconds, retryCount);
        }

        /// <summary>
        /// Map the Zerto spans into Selrifen clients
        /// </summary>
        /// <returns></returns>
        public List<Selrifen.ManagedAPI.Client> GetClients()
        {
            // Relies on _dataCollector, which only CaptureDisasterRecoveryData or
            // CollectDisasterRecoveryData assign, so calling this first fails with a null
            // reference. The clients come from the collector of the most recent pass.
            return _dataCollector.GetClientsForReplicationSpans();
        }


        /// <summary>
        /// Runs the collector's capture steps for alerts, events and VPGs with the given path, then
        /// FetchReplicationSpans with the capture mode. Nothing is added to this object's lists
        /// here.
        /// </summary>
        public void CaptureDisasterRecoveryData(Selrifen.Capture.Capture captureMode, string path)
        {
            _dataCollector = new ZertoDataCollector(_restDataCollector);
            _dataCollector.ServerDates = LastServerDates;
            _dataCollector.StartTimeLcd = StartTime;
            _dataCollector.EndTime = EndTime;

            Logger.LogDomWarn("Zerto Plugin: capturing data Zerto server using the v1 ZVM REST API...");
            Logger.LogDomWarn("Capture Path: " + path);

            // Each step has its own try block, so a failed alert capture still lets the events,
            // VPGs and spans be captured.
            try
            {
                _dataCollector.CaptureAlerts(path);
            }
            catch (Exception e)
            {
                Logger.LogDomWarn("Failed to capture Zerto alerts: {0}", e.Message);
            }
            try
            {
                _dataCollector.CaptureEvents(path);
            }
            catch (Exception e)
            {
                Logger.LogDomWarn("Failed to capture Zerto events: {0}", e.Message);
            }
            try
            {
                _dataCollector.CaptureVpgs(path);
            }
            catch (Exception e)
            {
                Logger.LogDomWarn("Failed to capture Zerto VPGs: {0}", e.Message);
            }

            try
            {
                _dataCollector.FetchReplicationSpans(captureMode, path);
            }
            catch (Exception e)
            {
                Logger.LogDomWarn("Failed to capture Zerto Replication Spans: {0}", e.Message);
            }
        }
        /// <summary>
        /// Fills the lists. With Capture.Playback each section reads from playbackPath; otherwise
        /// it pulls live, and playbackPath is still handed to FetchReplicationSpans.
        /// </summary>
        public void CollectDisasterRecoveryData(Selrifen.Capture.Capture captureMode, string playbackPath = "")
        {
            _dataCollector = new ZertoDataCollector(_restDataCollector);
            _dataCollector.ServerDates = LastServerDates;
            _dataCollector.StartTimeLcd = StartTime;
            _dataCollector.EndTime = EndTime;

            try
            {
                Logger.LogDomInfo("Zerto Plugin: pulling data from the Zerto server using the v1 ZVM REST API...");
                List<Alert> alerts_tmp = null;
                if (captureMode == Selrifen.Capture.Capture.Playback)
                {
                    alerts_tmp = _dataCollector.PlaybackAlerts(playbackPath);
                }
                else
                {
                    alerts_tmp = _dataCollector.FetchAlerts();
                }

                Logger.LogInfo("--------------------------------------------------------------------------------------------------------------------------");
                // If the fetch returns null, Count throws here and the catch below logs the
                // warning, so no alerts are added.
                Logger.LogInfo("Dumping {0} alerts...", alerts_tmp.Count());
                Logger.LogInfo("--------------------------------------------------------------------------------------------------------------------------");
                foreach (Alert a in alerts_tmp)
                {
                    Logger.LogInfo("[{0} - {1}]: {2}", a.HelpIdentifier, a.Level, a.Description);

                    /* Temporarily dump alerts regardless of state - we do not
                    have adequate info to determine if alerts being sent are new or old and
                    we do not know how to determine if an alert has been dismissed and can be ignored. */

                    // Commit this alert to the repository
                    DrAlert alert_row = ZertoDataCollector.ConvertAndCreateRepositoryAlert(a);
                    _managedAlerts.Add(alert_row);
                }

                Logger.LogInfo("--------------------------------------------------------------------------------------------------------------------------");
            }
            catch (Exception e)
            {
                // An exception partway through the loop leaves the alerts added so far in the
                // list.
                Logger.LogWarn("Failed to get Zerto alerts: {0}", e.Message);
            }


            try
            {
                Logger.LogInfo(String.Format("Fetch events from {0} to {1}...", StartTime, EndTime));
                List<Event> events_tmp = null;
                if (captureMode == Selrifen.Capture.Capture.Playback)
                {
                    events_tmp = _dataCollector.PlaybackEvents(playbackPath);
                }
                else
                {
                    events_tmp = _dataCollector.FetchEvents();
                }

                Logger.LogInfo("--------------------------------------------------------------------------------------------------------------------------");
                Logger.LogInfo("Collected {0} events...", events_tmp.Count());
                Logger.LogInfo("--------------------------------------------------------------------------------------------------------------------------");
                foreach (Event e in events_tmp)
                {
                    Logger.LogDebug(String.Format("{0}: {1}", e.OccurredOn, e.Description));
                    // Only events for which EventIsFiltered returns false reach the repository
                    // list. Filtered events are dropped after the debug log line.
                    if (ZertoDataCollector.EventIsFiltered(e))
                    {
                        // Ignore event
                    }
                    else
                    {
                        // Commit this event to the repository
                        DrEvent event_row = ZertoDataCollector.ConvertAndCreateRepositoryEvent(e);
                        _managedEvents.Add(event_row);
                    }
                }
                Logger.LogDebug("--------------------------------------------------------------------------------------------------------------------------");
            }
            catch (Exception e)
            {
                Logger.LogWarn("Failed to get Zerto events: {0}", e.Message);
            }

            // ---------------------------------------------------
            // Pull VPG RPO
            // ---------------------------------------------------
            try
            {
                List<Vpg> vpg_list_tmp = null;
                if (captureMode == Selrifen.Capture.Capture.Playback)
                {
                    vpg_list_tmp = _dataCollector.PlaybackVpgs(playbackPath);
                }
                else
                {
                    vpg_list_tmp = _dataCollector.FetchVpgs();
                }

                // One timestamp is taken before the loop, so every VPG status from this pass
                // shares the same snapshot time.
                DateTime utcNow = DateTime.UtcNow;
                // utcNow is already UTC, so the K specifier writes Z, which is replaced by " UTC".
                // The result reads like ...T08:15:00 UTC.
                Logger.LogInfo("Zerto: VPG RPO Snapshot Date --> " + utcNow.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssK").Replace("Z", " UTC"));
                
                // Build intermediate status list
                foreach (Vpg vpg in vpg_list_tmp)
                {
                    ZertoVpgStatus zerto_vpg_status = new ZertoVpgStatus(vpg, utcNow);
                    _vpgStatusList.Add(zerto_vpg_status);
                    Logger.LogInfo(zerto_vpg_status.ToString());
                }
                // Convert to managed lists

                foreach (ZertoVpgStatus zerto_vpg_status in _vpgStatusList)
                {
                    // This loop walks the whole accumulated status list, not just this pass's
                    // entries. On a repeat call, the statuses from earlier passes are converted
                    // again alongside the new ones.
                    _managedStates.Add(zerto_vpg_status.GetManagedState());
                    _managedStateData.AddRange(zerto_vpg_status.GetManagedStateData());
                }

                Logger.LogInfo("--------------------------------------------------------------------------------------------------------------------------");
            }
            catch (Exception e)
            {
                Logger.LogWarn("Failed to get RPO status: {0}", e.Message);
            }

            // ---------------------------------------------------
            // Build replication spans from Events
            // ---------------------------------------------------
            Dictionary<string, ZertoReplicationSpan> spans = _dataCollector.FetchReplicationSpans(captureMode, playbackPath);

            // The span fetch just above sits outside any try block. A failure there propagates to
            // the caller after the alert, event and RPO lists are already filled.
            Logger.LogInfo("ZertoDR: Pulled {0} spans", spans.Count);
            // ---------------------------------------------------
            // Convert spans to DrReplicationSpan managed instances
            // Our ultimate goal is to put these onto this collection member: _managedSpans
            // ---------------------------------------------------
            foreach (ZertoReplicationSpan zertoReplicationSpan in spans.Values)
            {
                // Each span in the dictionary is converted once. The dictionary keys play no part
                // here, since each span carries its own key.
                DrReplicationSpan managedSpan = zertoReplicationSpan.ConvertAndCreateRepositorySpan();
                _managedSpans.Add(managedSpan);
            }
        }
    }
}
