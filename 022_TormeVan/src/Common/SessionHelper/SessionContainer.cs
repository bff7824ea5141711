/*
 * Holds the per-user session state: lazily created sub-containers, criteria selections, cached
 * chart data, SQLite report caches, pending and canceled report operations, and per-window
 * password and option maps. Most collections are keyed first by a window GUID and then by a
 * derived report GUID, so each open window keeps its own report state. Accessors create missing
 * levels on first request and return the live inner collection, which callers then read and change
 * directly. Plain Dictionary levels are filled through check, lock, recheck blocks, while the
 * criteria maps use ConcurrentDictionary.GetOrAdd.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using TormeVan.Controls.CriteriaControls;
using Common;

namespace TormeVan.Common.SessionHelper
{
    /// <summary>
    /// SessionContainer is the object storing the state of a user's session in the Selrifen web application.
    /// </summary>
    [Serializable]
    public class SessionContainer
    {
        private SessionExceptionContainer _sessionExceptionContainer;
        private EmailScheduleContainer _emailScheduleContainer;
        private AnnotationContainer _annotationContainer;
        private SLAImpactsContainer _SLAImpactsContainer;
        /// <summary>
        /// Both report maps are keyed window GUID, then a second GUID, then a string, and reach
        /// subclasses only through the protected properties below.
        /// </summary>
        private Dictionary<Guid, Dictionary<Guid, Dictionary<string, SavedReport>>> _savedReports = new Dictionary<Guid, Dictionary<Guid, Dictionary<string, SavedReport>>>();
        private Dictionary<Guid, Dictionary<Guid, Dictionary<string, SavedReport>>> _emptyReports = new Dictionary<Guid, Dictionary<Guid, Dictionary<string, SavedReport>>>();
        /// <summary>
        /// Keyed window GUID, then instance ID, then a GUID per DataSet; ClearCachedChartData
        /// empties only the innermost level.
        /// </summary>
        private Dictionary<Guid, Dictionary<string, Dictionary<Guid, DataSet>>> _cachedChartData = new Dictionary<Guid, Dictionary<string, Dictionary<Guid, DataSet>>>();
        private Dictionary<Guid, KeyValuePair<Guid, Dictionary<string, QueryCriteriaItem>>> _detailCriteriaCache;
        /// <summary>
        /// Per window and derived report, a string-keyed map to pairs of a GUID and a
        /// SQLiteConnection; levels are created by ReportCacheLite.
        /// </summary>
        private Dictionary<Guid, Dictionary<Guid, Dictionary<string, KeyValuePair<Guid, SQLiteConnection>>>> _reportCacheLite = new Dictionary<Guid, Dictionary<Guid, Dictionary<string, KeyValuePair<Guid, SQLiteConnection>>>>();
        /// <summary>
        /// String-to-string maps per window, created on demand by PasswordStore and WizardOptions
        /// respectively.
        /// </summary>
        private Dictionary<Guid, Dictionary<string, string>> _passwordStore = new Dictionary<Guid, Dictionary<string, string>>();
        private Dictionary<Guid, Dictionary<string, string>> _wizardOptions = new Dictionary<Guid, Dictionary<string, string>>();
        /// <summary>
        /// CanPrompt only tests whether a user SId key is present; the stored bool is never read in
        /// this class.
        /// </summary>
        private Dictionary<string, bool> _userFeedbackState = new Dictionary<string, bool>();
        /// <summary>
        /// Maps a derived report id to its base type id so IsCustomReport asks the client at most
        /// once per id.
        /// </summary>
        private readonly Dictionary<int, int> DerivedBaseTypeMap = new Dictionary<int, int>();
        /// <summary>
        /// Static, so one lock is shared by every SessionContainer instance even though each guards
        /// its own _userFeedbackState.
        /// </summary>
        private static readonly object _feedbackPromptLock = new object();
        /// <summary>
        /// Public static locks shared across all sessions; holding one serializes the guarded work
        /// for every user, not just this session.
        /// </summary>
        public static readonly object ChartRenderLock = new object();
        public static readonly object GetCriteriaLock = new object();
        private Dictionary<Guid, CustomReportType> _customReports;
        private ReportBaseType _customReportBaseType;
        public static readonly Guid CustomBaseTypeGuid = new Guid("70990690-3B50-478E-AF4C-DD7E5E390E3B");
        public bool IsDrillDown;
        public bool InteractiveRefreshStatus;
        /// <summary>
        /// These public fields stay null until the ReportOperations or CanceledOperations getter
        /// first runs, so direct reads must allow for null.
        /// </summary>
        public Dictionary<Guid, KeyValuePair<Guid, Guid>> _reportOperations;
        public Dictionary<Guid, KeyValuePair<Guid, bool>> _canceledOperations;
        /// <summary>
        /// Per window and derived report, string-keyed sets of operation GUIDs, built by
        /// ReportOperationsLite.
        /// </summary>
        Dictionary<Guid, Dictionary<Guid, Dictionary<string, HashSet<Guid>>>> _reportOperationsLite = new Dictionary<Guid, Dictionary<Guid, Dictionary<string, HashSet<Guid>>>>();
        public string VpConnectDateFormat { get; set; }

        public ReportBaseType CustomReportBaseTypeId
        {
            get
            {
                if (_customReportBaseType == null)
                {
                    // The lookup by CustomBaseTypeGuid runs once and is then cached for the
                    // session; if it returns null, the next access tries again.
                    _customReportBaseType = UserConfig.Current.Client.GetReportBaseTypeByGUID(CustomBaseTypeGuid);
                }
                return _customReportBaseType;
            }
        }

        /// <summary>
        /// Example: for id 42 the client reports base type 7, which is cached; the result is true
        /// only if the custom base type's Id is also 7.
        /// </summary>
        public bool IsCustomReport(int reportDerivedTypeId)
        {
            if (!DerivedBaseTypeMap.ContainsKey(reportDerivedTypeId))
            {
                DerivedBaseTypeMap[reportDerivedTypeId] = ClientExecutorHolder.Holder.Client.GetReportById(reportDerivedTypeId).ReportBaseTypeId;
            }

            return DerivedBaseTypeMap[reportDerivedTypeId] == CustomReportBaseTypeId.Id;
        }

        public Guid DerivedReportGuid_NotWindowSafe { get; set; }
        public KeyValuePair<string, object> MasterReportSelection { get; set; }

        protected Dictionary<Guid, Dictionary<Guid, Dictionary<string, SavedReport>>> SavedReports
        {
            get
            {
                return _savedReports;
            }
        }

        protected Dictionary<Guid, Dictionary<Guid, Dictionary<string, SavedReport>>> EmptyReports
        {
            get
            {
                return _emptyReports;
            }
        }

        protected Dictionary<Guid, Dictionary<string, Dictionary<Guid, DataSet>>> CachedChartData
        {
            get
            {
                return _cachedChartData;
            }
        }

        protected void ClearCachedChartData(Guid windowGuid, string instanceID)
        {
            // Does nothing when either the window or the instance is unknown; otherwise the inner
            // map is emptied but stays registered.
            if (_cachedChartData.ContainsKey(windowGuid) && _cachedChartData[windowGuid].ContainsKey(instanceID))
            {
                _cachedChartData[windowGuid][instanceID].Clear();
            }
        }

        public Dictionary<Guid, CustomReportType> CustomReports
        {
            get
            {
                return _customReports ?? (_customReports = new Dictionary<Guid, CustomReportType>());
            }
        }

        public Dictionary<string, QueryCriteriaItem> DrillDownCriteria { get; set; }

        /// <summary>
        /// Returns the live string-keyed map for a window and derived report, creating both missing
        /// levels so callers never receive null.
        /// </summary>
        public Dictionary<string, KeyValuePair<Guid, SQLiteConnection>> ReportCacheLite(Guid windowGuid, Guid derivedReportGuid)
        {
            // This check ensures that some other thread hasn't added the key right before we acquire the write lock
            if (!_reportCacheLite.ContainsKey(windowGuid))
            {
                lock (_reportCacheLite)
                {
                    if (!_reportCacheLite.ContainsKey(windowGuid))
                    {
                        _reportCacheLite[windowGuid] = new Dictionary<Guid, Dictionary<string, KeyValuePair<Guid, SQLiteConnection>>>();
                    }
                }
            }

            // This indexer cannot miss: the window entry exists by now, and entries are never
            // removed from _reportCacheLite, only replaced.
            Dictionary<Guid, Dictionary<string, KeyValuePair<Guid, SQLiteConnection>>> windowDictionary = _reportCacheLite[windowGuid];

            // This check ensures that some other thread hasn't added the key right before we acquire the write lock
            if (!windowDictionary.ContainsKey(derivedReportGuid))
            {
                // Locking the window's own map means creating entries for one window does not
                // block other windows.
                lock (windowDictionary)
                {
                    if (!windowDictionary.ContainsKey(derivedReportGuid))
                    {
                        windowDictionary[derivedReportGuid] = new Dictionary<string, KeyValuePair<Guid, SQLiteConnection>>();
                    }
                }
            }

            return windowDictionary[derivedReportGuid];
        }

        /// <summary>
        /// Same two-level get-or-create as ReportCacheLite, returning the live operation sets for a
        /// window and derived report.
        /// </summary>
        public Dictionary<string, HashSet<Guid>> ReportOperationsLite(Guid windowGuid, Guid derivedReportGuid)
        {
            // This check ensures that some other thread hasn't added the key right before we acquire the write lock
            if (!_reportOperationsLite.ContainsKey(windowGuid))
            {
                lock (_reportOperationsLite)
                {
                    if (!_reportOperationsLite.ContainsKey(windowGuid))
                    {
                        _reportOperationsLite[windowGuid] = new Dictionary<Guid, Dictionary<string, HashSet<Guid>>>();
                    }
                }
            }

            Dictionary<Guid, Dictionary<string, HashSet<Guid>>> windowDictionary = _reportOperationsLite[windowGuid];

            // This check ensures that some other thread hasn't added the key right before we acquire the write lock
            if (!windowDictionary.ContainsKey(derivedReportGuid))
            {
                lock (windowDictionary)
                {
                    if (!windowDictionary.ContainsKey(derivedReportGuid))
                    {
                        windowDictionary[derivedReportGuid] = new Dictionary<string, HashSet<Guid>>();
                    }
                }
            }

            return windowDictionary[derivedReportGuid];
        }

        public Dictionary<Guid, KeyValuePair<Guid, Guid>> ReportOperations
        {
            get
            {
                return _reportOperations ?? (_reportOperations = new Dictionary<Guid, KeyValuePair<Guid, Guid>>());
            }
        }

        public Dictionary<Guid, KeyValuePair<Guid, bool>> CanceledOperations
        {
            get
            {
                return _canceledOperations ?? (_canceledOperations = new Dictionary<Guid, KeyValuePair<Guid, bool>>());
            }
        }

        public bool OnRelatedReportSelected;

        public Dictionary<Guid, KeyValuePair<Guid, Dictionary<string, QueryCriteriaItem>>> DetailCriteriaCache
        {
            get
            {
                return _detailCriteriaCache ?? (_detailCriteriaCache = new Dictionary<Guid, KeyValuePair<Guid, Dictionary<string, QueryCriteriaItem>>>());
            }
        }

        public ActionStack ReturnFromWizard;

        public global::Entities.ScheduleGroup Schedule;

        public string RoleName;

        public AnnotationContainer AnnotationContainer
        {
            get
            {
                return _annotationContainer ?? (_annotationContainer = new AnnotationContainer());
            }
        }

        public SLAImpactsContainer SLAImpactsContainer
        {
            get
            {
                return _SLAImpactsContainer ?? (_SLAImpactsContainer = new SLAImpactsContainer());
            }
        }

        public EmailScheduleContainer EmailScheduleContainer
        {
            get
            {
                return _emailScheduleContainer ?? (_emailScheduleContainer = new EmailScheduleContainer());
            }
        }

        private ListCriteriaInfoByControlName _listCriteriaContainerAlerts;

        public ListCriteriaInfoByControlName ListCriteriaContainerAlerts
        {
            get
            {
                if (_listCriteriaContainerAlerts == null)
                {
                    _listCriteriaContainerAlerts = new ListCriteriaInfoByControlName();
                }
                return _listCriteriaContainerAlerts;
            }
        }

        public void ClearAlertCriteriaContainer()
        {
            // Replaces the container with a new empty one, so code still holding the previous
            // instance keeps its old criteria.
            _listCriteriaContainerAlerts = new ListCriteriaInfoByControlName();
        }

        private ListCriteriaInfoByControlName _listCriteriaContainerRules;

        public void ClearRulesCriteriaContainer()
        {
            _listCriteriaContainerRules = new ListCriteriaInfoByControlName();
        }

        public void ClearReportCacheLite(Guid windowGuid, Guid derivedReportGuid)
        {
            if (_reportCacheLite.ContainsKey(windowGuid))
            {
                lock (_reportCacheLite)
                {
                    // Replaces the whole window map, dropping cached entries for every derived
                    // report in that window; an unknown window is left untouched.
                    _reportCacheLite[windowGuid] = new Dictionary<Guid, Dictionary<string, KeyValuePair<Guid, SQLiteConnection>>>();
                }
            }
        }

        public ListCriteriaInfoByControlName ListCriteriaContainerRules
        {
            get
            {
                if (_listCriteriaContainerRules == null)
                {
                    _listCriteriaContainerRules = new ListCriteriaInfoByControlName();
                }
                return _listCriteriaContainerRules;
            }
        }

        private Dictionary<string, ListWizardGenerator> _listCriteriaWizardGenerators;

        public Dictionary<string, ListWizardGenerator> ListCriteriaWizardGenerators
        {
            get
            {
                return _listCriteriaWizardGenerators ?? (_listCriteriaWizardGenerators = new Dictionary<string, ListWizardGenerator>());
            }
        }

        private ConcurrentDictionary<Guid, ListCriteriaInfoByControlName> _listWindowCriteriaContainer;

        /// <summary>
        /// If the user has manually selected a set of criteria (by clicking on report criteria), the session values are stored here.
        /// </summary>
        public ListCriteriaInfoByControlName GetListCriteriaInfoForCriteriaSelector(Guid windowGuid)
        {
            if (_listWindowCriteriaContainer == null)
            {
                _listWindowCriteriaContainer = new ConcurrentDictionary<Guid, ListCriteriaInfoByControlName>();
            }
            // Returns the window's existing criteria or registers and returns a new empty set on
            // first use.
            return _listWindowCriteriaContainer.GetOrAdd(windowGuid, key => new ListCriteriaInfoByControlName());
        }

        /// <summary>
        /// Sets some saved criteria values for a given window.
        /// </summary>
        public void SetListCriteriaInfoForCriteriaSelector(Guid windowGuid, ListCriteriaInfoByControlName criteriaSelectorInfo)
        {
            // Merges into the window's existing criteria rather than replacing them, unlike
            // SetListCriteriaInfoForWindowAndReport.
            GetListCriteriaInfoForCriteriaSelector(windowGuid).AddOrUpdate(criteriaSelectorInfo);
        }

        private ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ListCriteriaInfoByControlName>> _listCriteriaContainer;

        // The data structure is a dictionary of dictionaries. The outer dictionary is keyed by window GUID, and the inner dictionary is keyed by
        // derived report GUID. The inner dictionary is then a set of ListCriteriaInfoByControlName objects, one for each report in a window.
        private ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ListCriteriaInfoByControlName>> ListCriteriaContainerByWindowGuid
        {
            get
            {
                if (_listCriteriaContainer == null)
                {
                    _listCriteriaContainer = new ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ListCriteriaInfoByControlName>>();
                }
                return _listCriteriaContainer;
            }
        }

        private ConcurrentDictionary<Guid, ListCriteriaInfoByControlName> GetListCriteriaInfoForWindow(Guid windowGuid)
        {
            return ListCriteriaContainerByWindowGuid.GetOrAdd(windowGuid, key => new ConcurrentDictionary<Guid, ListCriteriaInfoByControlName>());
        }

        public ListCriteriaInfoByControlName GetListCriteriaInfoForWindowAndReport(Guid WindowGuid, Guid DerivedReportGuid)
        {
            // GetOrAdd on both levels means an unknown window or report yields a new empty
            // container that is kept for later calls.
            return GetListCriteriaInfoForWindow(WindowGuid).GetOrAdd(DerivedReportGuid, key => new ListCriteriaInfoByControlName());
        }

        public void SetListCriteriaInfoForWindowAndReport(Guid WindowGuid, Guid DerivedReportGuid, ListCriteriaInfoByControlName criteriaInfo)
        {
            // Overwrites any existing criteria for this report outright instead of merging.
            GetListCriteriaInfoForWindow(WindowGuid)[DerivedReportGuid] = criteriaInfo;
        }

        public Dictionary<string, string> PasswordStore(Guid windowGuid)
        {
            // This check ensures that some other thread hasn't added the key right before we acquire the write lock
            if (!_passwordStore.ContainsKey(windowGuid))
            {
                lock (_passwordStore)
                {
                    if (!_passwordStore.ContainsKey(windowGuid))
                    {
                        _passwordStore[windowGuid] = new Dictionary<string, string>();
                    }
                }
            }
            return _passwordStore[windowGuid];
        }

        public Dictionary<string, string> WizardOptions(Guid windowGuid)
        {
            // This check ensures that some other thread hasn't added the key right before we acquire the write lock
            if (!_wizardOptions.ContainsKey(windowGuid))
            {
                lock (_wizardOptions)
                {
                    if (!_wizardOptions.ContainsKey(windowGuid))
                    {
                        _wizardOptions[windowGuid] = new Dictionary<string, string>();
                    }
                }
            }

            return _wizardOptions[windowGuid];
        }

        public void ClearWizardOptions(Guid windowGuid)
        {
            // Precondition: WizardOptions must already have run for this window, otherwise the
            // indexer throws KeyNotFoundException; the map is emptied but kept.
            _wizardOptions[windowGuid].Clear();
        }

        public void RemoveListCriteriaInfoForReportWindow(Guid WindowGuid, Guid DerivedReportGuid)
        {
            var windowDictionary = ListCriteriaContainerByWindowGuid;
            if (windowDictionary.ContainsKey(WindowGuid))
            {
                ListCriteriaInfoByControlName removedItems;
                // TryRemove leaves the dictionary unchanged when the report is absent, and the
                // window's entry itself is kept even if it becomes empty.
                windowDictionary[WindowGuid].TryRemove(DerivedReportGuid, out removedItems);
            }
        }

        public SessionExceptionContainer SessionExceptionContainer
        {
            get
            {
                return _sessionExceptionContainer ?? (_sessionExceptionContainer = new SessionExceptionContainer());
            }
        }

        /// <summary>
        /// Stores criteria by control name in a ConcurrentDictionary and exposes it to readers only
        /// through a read-only wrapper built over the same store.
        /// </summary>
        public class ListCriteriaInfoByControlName
        {
            private ConcurrentDictionary<string, ListCriteriaInfo> _data;
            private ReadOnlyDictionaryWrapper<string, ListCriteriaInfo> _readOnlyData;
            public IReadOnlyDictionary<string, ListCriteriaInfo> Data
            {
                get { return _readOnlyData; }
            }
            public ListCriteriaInfoByControlName()
            {
                _data = new ConcurrentDictionary<string, ListCriteriaInfo>();
                _readOnlyData = new ReadOnlyDictionaryWrapper<string, ListCriteriaInfo>(_data);
            }

            public bool TryRemove(string key, out ListCriteriaInfo removedItem)
            {
                return _data.TryRemove(key, out removedItem);
            }

            public void AddOrUpdate(ListCriteriaInfoByControlName other)
            {
                // Copies the other container's entries in through an AddOrUpdate extension that
                // takes the whole read-only view.
                _data.AddOrUpdate(other.Data);
            }
            public ListCriteriaInfo AddOrUpdate(string key, ListCriteriaInfo item)
            {
                ListCriteriaInfo result = null;
                // Returns the value that was replaced, or null if the key was new; under
                // contention the update delegate may run more than once, and result keeps the last
                // value seen.
                _data.AddOrUpdate(key, item, (k,v) => { result = v; return item; });
                return result;
            }
            public bool TryAdd(string key, ListCriteriaInfo item)
            {
                return _data.TryAdd(key, item);
            }
        }


        public bool CanPrompt(string userSId)
        {
            bool canPrompt = false;

            // Returns true only on the first call for a given user SId in this session; the key
            // stays recorded, so every later call returns false.
            if (!_userFeedbackState.ContainsKey(userSId))
            {
                lock (_feedbackPromptLock)
                {
                    if (!_userFeedbackState.ContainsKey(userSId))
                    {
                        _userFeedbackState.Add(userSId, false);
                        canPrompt = true;
                    }
                }
            }
            return canPrompt;
        }
    }
}
