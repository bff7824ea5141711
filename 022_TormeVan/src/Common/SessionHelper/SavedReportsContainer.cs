/*
 * Keeps a session's saved reports, empty-report templates and cached chart DataSets in nested
 * dictionaries held by the base container. Saved reports are keyed by window guid, then derived
 * report guid, then instance id. GetSavedReports creates any missing level and is the entry point
 * for every read, update and remove, so those calls add empty entries as a side effect. When a
 * window has no reports, GetSavedReports returns the Guid.Empty window's reports instead. Empty
 * reports live in a separate EmptyReports map and supply default query criteria. Chart DataSets
 * are keyed by window, instance id and derived report, and every access to them is locked on the
 * CachedChartData dictionary.
 */
using System.Collections.Generic;
using System.Data;
using System;
using TormeVan.PelroRix;
using System.Linq;

namespace TormeVan.Common.SessionHelper
{
    public class SavedReportsContainer : SessionContainer
    {
        /// <summary>
        /// Instance key used by the overloads that take no instanceId, by the MasterTable mirror,
        /// and as the only key empty reports are stored under.
        /// </summary>
        private readonly string DefaultInstanceId = string.Empty;

        /// <summary>
        /// Creates the window and derived-report levels if they are missing, then returns the
        /// instance-id dictionary for them.
        /// </summary>
        public Dictionary<string, SavedReport> GetSavedReports(Guid windowGuid, Guid derivedReportGuid)
        {
            // Checks before and again inside the lock, so the common path takes no lock and two
            // threads cannot each create a dictionary and overwrite the other's.
            if (!this.SavedReports.ContainsKey(windowGuid))
            {
                lock (this.SavedReports)
                {
                    if (!this.SavedReports.ContainsKey(windowGuid))
                    {
                        SavedReports[windowGuid] = new Dictionary<Guid, Dictionary<string, SavedReport>>(); 
                    }
                }
            }
            Dictionary<Guid, Dictionary<string, SavedReport>> reportDict = this.SavedReports[windowGuid];
            if (!reportDict.ContainsKey(derivedReportGuid))
            {
                lock (reportDict)
                {
                    if (!reportDict.ContainsKey(derivedReportGuid))
                    {
                        reportDict[derivedReportGuid] = new Dictionary<string, SavedReport>();
                    }
                }
            }

            // If window W holds no reports for D but the Guid.Empty window does, the Guid.Empty
            // window's own dictionary is returned rather than a copy, so callers read and change
            // that one.
            Guid emptyGuid = Guid.Empty;
            if (reportDict[derivedReportGuid]?.Count == 0 && this.SavedReports.ContainsKey(emptyGuid))
            {
                Dictionary<Guid, Dictionary<string, SavedReport>> emptyReportDict = this.SavedReports[emptyGuid];

                if (emptyReportDict.ContainsKey(derivedReportGuid))
                {
                    return emptyReportDict[derivedReportGuid];
                }
            }

            return reportDict[derivedReportGuid];
        }

        public void AddUpdateSavedReport(Guid windowGuid, Guid derivedReportGuid, SavedReport report)
        {
            this.AddUpdateSavedReport(windowGuid, derivedReportGuid, report, DefaultInstanceId);
        }

        /// <summary>
        /// Stamps the report with the UTC update time and stores it under instanceId, with extra
        /// copies under other keys depending on instanceId.
        /// </summary>
        public void AddUpdateSavedReport(Guid windowGuid, Guid derivedReportGuid, SavedReport report, string instanceId)
        {
            // Called first so that every level indexed below exists.
            Dictionary<string, SavedReport> reports = this.GetSavedReports(windowGuid, derivedReportGuid);

            lock (this.SavedReports)
            {
                report.datereportupdated = DateTime.UtcNow;
                // Writes go through direct indexing into this window's dictionary, so they never
                // land in the Guid.Empty fallback that GetSavedReports may return.
                this.SavedReports[windowGuid][derivedReportGuid][instanceId] = report;
                // For example, instanceId "MasterTable" stores the same report object under
                // "MasterTable", "criteria" and DefaultInstanceId. A call with instanceId
                // "criteria" writes only that one key.
                if (instanceId != "criteria")
                {
                    this.SavedReports[windowGuid][derivedReportGuid]["criteria"] = report;
                }

                if (instanceId == "MasterTable") // if this is master table and sub table:
                {
                    this.SavedReports[windowGuid][derivedReportGuid][DefaultInstanceId] = report;
                }
            }
        }

        /// <summary>
        /// Empty reports are kept in EmptyReports under Guid.Empty and take no window guid; a later
        /// call for the same derived report replaces the earlier one.
        /// </summary>
        public void AddEmptyReport(Guid derivedReportGuid, SavedReport report)
        {
            if (!this.EmptyReports.ContainsKey(Guid.Empty))
            {
                this.EmptyReports[Guid.Empty] = new Dictionary<Guid, Dictionary<string, SavedReport>>();
            }

            if (!this.EmptyReports[Guid.Empty].ContainsKey(derivedReportGuid))
            {
                this.EmptyReports[Guid.Empty][derivedReportGuid] = new Dictionary<string, SavedReport>();
            }

            this.EmptyReports[Guid.Empty][derivedReportGuid][DefaultInstanceId] = report;
        }

        /// <summary>
        /// Returns the report that AddEmptyReport stored for this derived report, or null if none
        /// was added. Creates the Guid.Empty level if it is missing.
        /// </summary>
        public SavedReport GetEmptyReport(Guid derivedReportGuid)
        {
            if (!this.EmptyReports.ContainsKey(Guid.Empty))
            {
                this.EmptyReports[Guid.Empty] = new Dictionary<Guid, Dictionary<string, SavedReport>>();
            }

            if (this.EmptyReports[Guid.Empty].ContainsKey(derivedReportGuid))
            {
                return this.EmptyReports[Guid.Empty][derivedReportGuid][DefaultInstanceId];
            }

            return null;
        }

        /// <summary>
        /// Supplies the stored empty report's criteria, or builds a new one-item default each time.
        /// </summary>
        public Dictionary<string, QueryCriteriaItem> GetCriteriaForEmptyReport(Guid derivedReportGuid)
        {
            var report = GetEmptyReport(derivedReportGuid);
            if (report == null)
            {
                // set the default that Server interprets as "return nothing"
                var defaultCriteria = new Dictionary<string, QueryCriteriaItem>();
                var criteriaItem = new QueryCriteriaItem();
                // The single value is a boxed int 0 inside a one-element list.
                criteriaItem.Values = new List<object>(new System.Object[] { 0 });
                criteriaItem.Name = "Empty";
                defaultCriteria[criteriaItem.Name] = criteriaItem; 
                return defaultCriteria;
            }
            else
            {
                return report.criteria; 
            }
        }

        /// <summary>
        /// Returns null both when no entry exists and when null was stored; HasCachedChartDataSet
        /// tells these apart.
        /// </summary>
        public DataSet GetCachedChartDataSet(Guid windowGuid, string instanceID, Guid derivedReportGuid)
        {
            lock (this.CachedChartData)
            {
                if (this.CachedChartData.ContainsKey(windowGuid)
                    && this.CachedChartData[windowGuid].ContainsKey(instanceID)
                    && this.CachedChartData[windowGuid][instanceID].ContainsKey(derivedReportGuid))
                    return this.CachedChartData[windowGuid][instanceID][derivedReportGuid];
            }
            return null;
        }

        public void AddCachedChartDataSet(Guid windowGuid, string instanceID, Guid derivedReportGuid, DataSet dataSet)
        {
            lock (this.CachedChartData)
            {

                if (!this.CachedChartData.ContainsKey(windowGuid))
                {
                    this.CachedChartData.Add(windowGuid, new Dictionary<string, Dictionary<Guid, DataSet>>());
                }

                if (!this.CachedChartData[windowGuid].ContainsKey(instanceID))
                {
                    this.CachedChartData[windowGuid].Add(instanceID, new Dictionary<Guid, DataSet>());
                }

                // A null placeholder is added first, and the assignment below sets the value
                // whether the key is new or existing.
                if (!this.CachedChartData[windowGuid][instanceID].ContainsKey(derivedReportGuid))
                {
                    this.CachedChartData[windowGuid][instanceID].Add(derivedReportGuid, null);
                }

                this.CachedChartData[windowGuid][instanceID][derivedReportGuid] = dataSet;
            }
        }

        /// <summary>
        /// The clearing itself is done by the base container's ClearCachedChartData; this wrapper
        /// only holds the same lock as the other chart-cache methods.
        /// </summary>
        public void ClearCachedChartDataSet(Guid windowGuid, string instanceID)
        {
            lock (this.CachedChartData)
            {
                ClearCachedChartData(windowGuid, instanceID);
            }
        }

        /// <summary>
        /// Tests only for the key, so it returns true even when the stored DataSet is null.
        /// </summary>
        public bool HasCachedChartDataSet(Guid windowGuid, string instanceID, Guid derivedReportGuid)
        {
            lock (this.CachedChartData)
            {
                if (this.CachedChartData.ContainsKey(windowGuid)
                    && this.CachedChartData[windowGuid].ContainsKey(instanceID)
                    && this.CachedChartData[windowGuid][instanceID].ContainsKey(derivedReportGuid))
                    return true;
            }
            return false;
        }

        public bool ContainsSavedReport(Guid windowGuid, Guid derivedReportGuid)
        {
            return this.ContainsSavedReport(windowGuid, derivedReportGuid, DefaultInstanceId);
        }

        /// <summary>
        /// Goes through GetSavedReports, so it can create empty entries and may answer from the
        /// Guid.Empty window's reports.
        /// </summary>
        public bool ContainsSavedReport(Guid windowGuid, Guid derivedReportGuid, string instanceId)
        {
            Dictionary<string, SavedReport> reports = this.GetSavedReports(windowGuid, derivedReportGuid);
            return reports.ContainsKey(instanceId);
        }

        public SavedReport GetSavedReport(Guid windowGuid, Guid derivedReportGuid)
        {
            return this.GetSavedReport(windowGuid, derivedReportGuid, DefaultInstanceId);
        }

        /// <summary>
        /// Returns null when the instance id is absent, including when the fallback dictionary is
        /// the one searched.
        /// </summary>
        public SavedReport GetSavedReport(Guid windowGuid, Guid derivedReportGuid, string instanceId)
        {
            Dictionary<string, SavedReport> reports = this.GetSavedReports(windowGuid, derivedReportGuid);

            if (reports.ContainsKey(instanceId))
            {
                return reports[instanceId];
            }

            return null;
        }

        public bool RemoveSavedReport(Guid windowGuid, Guid derivedReportGuid)
        {
            return this.RemoveSavedReport(windowGuid, derivedReportGuid, DefaultInstanceId);
        }

        /// <summary>
        /// If the fallback applies, the removal acts on the Guid.Empty window's dictionary, not on
        /// windowGuid's.
        /// </summary>
        public bool RemoveSavedReport(Guid windowGuid, Guid derivedReportGuid, string instanceId)
        {
            return this.GetSavedReports(windowGuid, derivedReportGuid).Remove(instanceId);
        }

        /// <summary>
        /// This method is used to move saved reports from the default window guid to the derived report context
        /// when a user saves and navigates from the landing page
        /// </summary>
        /// <param name="windowGuid"></param>
        /// <param name="derivedReportGuid"></param>
        /// <param name="instanceId"></param>
        /// <returns></returns>
        private bool SwapReportsFromDefaultToWindowGuid(Guid windowGuid, Guid derivedReportGuid, string instanceId)
        {
            // Looking up Guid.Empty through GetSavedReports creates that window's entry if it is
            // missing.
            var defaultWindowReports = this.GetSavedReports(Guid.Empty, derivedReportGuid);

            if (defaultWindowReports.Count > 0)    
            {
                lock (this.SavedReports)
                {
                    // Every copied report is written under the same instanceId, plus "criteria",
                    // so only one of them remains in that slot afterwards. The nested lock taken
                    // in AddUpdateSavedReport is on the same object and re-enters without
                    // blocking.
                    foreach (string key in defaultWindowReports.Keys)
                    {
                        this.AddUpdateSavedReport(windowGuid, derivedReportGuid, defaultWindowReports[key], instanceId);
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Empties the instance dictionary but keeps its key. A later GetSavedReports call then
        /// sees a count of zero and falls back to the Guid.Empty window's reports if they exist.
        /// </summary>
        public void ClearSavedReports(Guid windowGuid, Guid derivedReportGuid)
        {
            if (SavedReports.ContainsKey(windowGuid))
            {
                Dictionary<Guid, Dictionary<string, SavedReport>> derivedReports = this.SavedReports[windowGuid];
                if (derivedReports.ContainsKey(derivedReportGuid))
                {
                    lock (derivedReports)
                    {
                        if (derivedReports[derivedReportGuid] != null)
                        {
                            derivedReports[derivedReportGuid].Clear();
                        }
                    }
                }
            }
        }
    }
}
