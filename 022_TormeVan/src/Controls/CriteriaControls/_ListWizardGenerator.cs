/*
 * Collects list-criteria controls into wizard views and keeps their selected values in session.
 * RegisterStep turns each qualifier of a control into a step keyed by its full criteria name,
 * links it to the previous qualifier and to the control's declared dependencies, and restores
 * stored values during async postbacks. GetInstance keeps one generator per naming container in
 * session and hooks the container's PreRender. On that event GenerateWizards splits the registered
 * steps into connected groups, builds one WizardFXControl view per group, appends the generator's
 * views to the user configuration, stores each group's data and gives every control a "show"
 * action. Page Unload resets the generator so the next request binds to its new page.
 * ListCriteriaInfo holds one criterion's selected values and converts them to a query item.
 */
using System;
using TormeVan.Base;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using TormeVan.Common.SessionHelper;
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using TormeVan.Controls;
using System.Web.UI;
using System.Xml.Serialization;
using TormeVan.Controls.CriteriaFX;
using TormeVan.Controls.DashboardFX.Wizard;
using System.Configuration;
using System.Web.UI.HtmlControls;
using Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TormeVan.Controls.CriteriaControls
{
    public class ListWizardGenerator
    {
        /// <summary>
        /// True until SetCriteriaHolder binds a page; GenerateWizards and DropState set it back, so
        /// the next SetCriteriaHolder captures the page again and empties the step dictionary.
        /// </summary>
        private bool _shouldBeReinit = true;
        private BasePage _currentPage;
        private string _currentPrefix;
        private List<View> _wizards = new List<View>();
        /// <summary>
        /// Keyed by the step name that seeded a wizard, holding that wizard's steps in generated
        /// order; GetHiddenSteps reads it while the wizard is built.
        /// </summary>
        public Dictionary<string, List<ListWizardStep>> _wizardSteps = new Dictionary<string, List<ListWizardStep>>();
        /// <summary>
        /// Every registered step by full criteria name; GenerateWizards consumes it until it is
        /// empty.
        /// </summary>
        private Dictionary<string, ListWizardStep> _stepDictionary = new Dictionary<string, ListWizardStep>();
        private Control _wizardCriteriaHolder;
        private EventHandler _generateWizardsEventHandler;
        public bool _skipRemovingWizards = false;

        /// <summary>
        /// Needs SetCriteriaHolder to have run first; a page that is neither FramePage nor MainPage
        /// makes the cast throw InvalidCastException.
        /// </summary>
        public Guid CurrentWindowGuid
        {
            get 
            {
                if (_wizardCriteriaHolder.Page is FramePage)
                    return ((FramePage)_wizardCriteriaHolder.Page).WindowGuid;
                return ((MainPage)_wizardCriteriaHolder.Page).WindowGuid;
            }
        }

        public Guid DerivedReportGuid
        {
            get { return ((BaseCriteriaHolder)_wizardCriteriaHolder).DerivedReportGUID; }
        }

        /// <summary>
        /// The prefix is the naming container's ClientID when created by GetInstance; the handler
        /// is kept in a field so the same delegate can be detached and re-attached in
        /// SetCriteriaHolder.
        /// </summary>
        public ListWizardGenerator(string prefix)
        {
            _currentPrefix = prefix;
            _generateWizardsEventHandler = new EventHandler(GenerateWizards);
        }

       /// <summary>
       /// Copies each step's ListCriteriaInfo into a session container under the step's Key; the
       /// window/report container is the default, and a null list means all steps still in the
       /// dictionary.
       /// </summary>
       public void StoreDataForWizards(List<ListWizardStep> perWizardStep)
        {
            Guid windowGuid = CurrentWindowGuid;
            Guid reportGuid = DerivedReportGuid;
            SessionContainer.ListCriteriaInfoByControlName dataContainer = _currentPage.SessionContainer.GetListCriteriaInfoForWindowAndReport(windowGuid, reportGuid); ;
            bool firstTime = true;
            perWizardStep = (perWizardStep != null) ? perWizardStep : _stepDictionary.Values.ToList();
            foreach (ListWizardStep step in perWizardStep)
            {
                if (step.Control != null)
                {
                    string pageClientId = step.Key;
                    // Only the first step that has a control picks the alert or rule container,
                    // and that choice holds for the rest of the batch.
                    if (firstTime)
                    {
                        if (pageClientId.StartsWith("AddNewAlertAction") || pageClientId.StartsWith("EditSavedAlertAction"))
                            dataContainer = _currentPage.SessionContainer.ListCriteriaContainerAlerts;
                        else if (pageClientId.StartsWith("RuleAdd") || pageClientId.StartsWith("RuleEdit") || pageClientId.StartsWith("RuleCopy"))
                            dataContainer = _currentPage.SessionContainer.ListCriteriaContainerRules;
                        firstTime = false;
                    }
                    ListCriteriaInfo currentStepInfo = step.Control.DataInfo[step.Qualifier];

                    CriteriaHolder holder = _wizardCriteriaHolder as CriteriaHolder;
                    // During a save-report event entries go through TryAdd, otherwise through
                    // AddOrUpdate.
                    if (holder != null && holder.IsSaveReportEvent)
                    {
                        dataContainer.TryAdd(pageClientId, currentStepInfo);
                    }
                    else
                    {
                        dataContainer.AddOrUpdate(pageClientId, currentStepInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Each qualifier after the first also depends on the one before it: for qualifiers A, B,
        /// C, step B gets parent A and C gets parent B, while A gets child B and B gets child C;
        /// the control's own Dependencies become parents of every qualifier.
        /// </summary>
        public void RegisterStep(ListCriteriaControl control, bool openSavedReport)
        {
            string prevQ = string.Empty;
            string originalName;

            foreach (string qualifier in control.Qualifiers)
            {
                //Get Step
                originalName = control.GetFullCriteriaName(qualifier);
                ListWizardStep currentStep = GetStep(originalName);
                // The "EmptyQualifier" sentinel takes the control's display title; any other
                // qualifier is its own title.
                currentStep.Title = "EmptyQualifier" == qualifier ? control.DisplayTitle : qualifier;
                currentStep.Control = control;
                currentStep.Qualifier = qualifier;
                //Configure Dependency

                List<string> stepDependencies = new List<string>();
                if (control.Dependencies != null)
                { 
                    stepDependencies.AddRange(control.Dependencies); 
                } 
                if (!string.IsNullOrEmpty(prevQ))
                {
                    string dependentCriteriaName = control.GetFullCriteriaName(prevQ);
                    stepDependencies.Add(dependentCriteriaName);
                }

                if (stepDependencies.Count > 0)
                {
                    currentStep.ParentDependencies.AddRange(stepDependencies);
                    foreach (string sd in stepDependencies)
                    {
                        // A dependency not yet registered gets a step with no Control here;
                        // GenerateWizardSteps later drops such a step without adding it to any
                        // wizard.
                        GetStep(sd).ChildDependencies.Add(currentStep.Name);
                    }
                }
                #region SetData
                //set dataInfo of current ListCriteriaControl
                string pageClientId = currentStep.Key;
                SessionContainer.ListCriteriaInfoByControlName dataContainer = null;
                // Same prefix rule as StoreDataForWizards: alert and rule pages use their own
                // containers, everything else the one for this window and report.
                if (pageClientId.StartsWith("AddNewAlertAction") || pageClientId.StartsWith("EditSavedAlertAction"))
                    dataContainer = _currentPage.SessionContainer.ListCriteriaContainerAlerts;
                else if (pageClientId.StartsWith("RuleAdd") || pageClientId.StartsWith("RuleEdit") || pageClientId.StartsWith("RuleCopy"))
                    dataContainer = _currentPage.SessionContainer.ListCriteriaContainerRules;
                else
                {
                    Guid reportGuid = DerivedReportGuid;
                    Guid windowGuid = CurrentWindowGuid;
                    dataContainer = _currentPage.SessionContainer.GetListCriteriaInfoForWindowAndReport(windowGuid, reportGuid);
                }
                
                // Stored values replace the control's data only in an async postback, and not when
                // a saved report is being opened, so the report's own values stay.
                if (dataContainer.Data.ContainsKey(pageClientId) && ScriptManager.GetCurrent(control.Page).IsInAsyncPostBack)
                {
                    ListCriteriaInfo storedCriteriaInfo = dataContainer.Data[pageClientId];

                    if (!openSavedReport)
                    {
                        currentStep.Control.DataInfo[qualifier] = storedCriteriaInfo;
                    }
                }
                #endregion
                // Remembered so the next qualifier depends on this one.
                prevQ = qualifier;
            }           
        }

        /// <summary>
        /// One generator per naming container ClientID is kept in session, so every control in the
        /// same container registers into the same instance; each call rebinds the holder, and a
        /// null control or container gives null.
        /// </summary>
        public static ListWizardGenerator GetInstance(ListCriteriaControl control)
        {
            if (control != null && control.NamingContainer != null)
            { 
                string key = (control.NamingContainer).ClientID;
                if (!SessionHelper.Container.ListCriteriaWizardGenerators.ContainsKey(key))
                {
                    SessionHelper.Container.ListCriteriaWizardGenerators.Add(key, new ListWizardGenerator(key));
                }
                var wg = SessionHelper.Container.ListCriteriaWizardGenerators[key];
                wg.SetCriteriaHolder(control.NamingContainer);
                return wg;
            }
            else
                return null;
        }

        private void SetCriteriaHolder(Control criteriaHolder)
        {
            _wizardCriteriaHolder = criteriaHolder;
            // Detaching before attaching keeps one subscription however many controls call
            // GetInstance in a request.
            criteriaHolder.PreRender -= _generateWizardsEventHandler; // To prevent double regestration
            criteriaHolder.PreRender += _generateWizardsEventHandler;

            // Only the first call after a reset captures the page, subscribes to its events and
            // clears the steps; later calls in the same request skip this.
            if (_shouldBeReinit)
            {
                _currentPage = (BasePage)criteriaHolder.Page;
                _currentPage.PreRender += RemoveOldWizards;
                _currentPage.Unload += DropState;

                _stepDictionary.Clear();
                _shouldBeReinit = false;
            }
        }

        private void RemoveOldWizards(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs on page Unload so the session-held generator drops the old page and reinitializes
        /// with the next request.
        /// </summary>
        private void DropState(object sender, EventArgs e)
        {
            _shouldBeReinit = true;
            _skipRemovingWizards = false;
            _currentPage = null;
        }

        /// <summary>
        /// Runs on the holder's PreRender. Each pass takes the first remaining step and collects
        /// everything connected to it; GenerateWizardSteps removes what it visits, so the loop ends
        /// when the dictionary is empty, and the name is prefix + seed name + "Wizard" + window
        /// guid.
        /// </summary>
        internal void GenerateWizards(object sender, EventArgs e)
        {
            var generatedSteps = new Dictionary<string, List<ListWizardStep>>();
            while (_stepDictionary.Count != 0)
            {
                string name = _stepDictionary.First().Key;

                string wizardName = _currentPrefix + name + "Wizard" + CurrentWindowGuid.ToString();
                List<ViewRef> steps = new List<ViewRef>();
                List<string> stepsMap = new List<string>();
                var currentWizardSteps = new List<ListWizardStep>();
                generatedSteps.Add(wizardName, currentWizardSteps);
                GenerateWizardSteps(name, steps, stepsMap, currentWizardSteps);

                if (_wizardSteps.ContainsKey(name))
                {
                    _wizardSteps.Remove(name);
                }
                // Must be set before CreateWizard, because GetHiddenSteps reads this list for the
                // wizard's hidden steps.
                _wizardSteps.Add(name, currentWizardSteps);

                View wizard = CreateWizard(wizardName, steps, stepsMap, name);
                // A group whose seed has no control yields no steps, so CreateWizard returns null
                // and this throws.
                if (wizard == null)
                {
                    throw new Exception("GenerateWizards: Could not create wizard: " + name);
                }
                _wizards.Add(wizard);
                StoreDataForWizards(currentWizardSteps);
            }

            // The configured views are copied to a list, extended with every wizard the generator
            // holds and written back as an array.
            if (_wizards.Count > 0)
            {
                List<View> currentViews = UserConfig.Current.Configuration.Views.ToList();
                foreach (var wizard in _wizards)
                {
                    currentViews.Add(wizard);
                }
                UserConfig.Current.Configuration.Views = currentViews.ToArray();
            }
            CreateActions(generatedSteps);
            // Forces the next SetCriteriaHolder to rebind the page and clear steps.
            _shouldBeReinit = true;

        }
        /// <summary>
        /// Returns null for no steps. One step gives no navigation pane, an "OK" finish button and
        /// no close confirmation; more steps give the pane, empty finish text and confirmation.
        /// Keys k1, k2, k3 give StepsMap "k1,k2,k3".
        /// </summary>
        private View CreateWizard(string wizardName, List<ViewRef> steps, List<string> stepsMap, string name)
        {
            View wizard = null;
            if (steps.Count > 0)
            {
               
                List<Param> paramList = new List<Param>();
                paramList.Add(new Param() { Name = "StepsMap", Value = string.Join(",", stepsMap.ToArray()) });
                paramList.Add(new Param() { Name = "NavigationPaneVisible", Value = steps.Count > 1 ? "true" : "false" });
                paramList.Add(new Param() { Name = "IdentifyName", Value = wizardName + "Type" });
                paramList.Add(new Param() { Name = "FinishButtonText", Value = steps.Count > 1 ? "" : "OK" });
                if (steps.Count > 1)
                {
                    paramList.Add(new Param() { Name = "ShowConfirmMessageByClosing", Value = "true" });
                }
                else
                {
                    paramList.Add(new Param() { Name = "ShowConfirmMessageByClosing", Value = "false" });
                }
                List<Param> hiddenParams = GetHiddenSteps(name);
                if (hiddenParams.Count > 0)
                {
                    foreach (Param p in hiddenParams)
                    {
                        paramList.Add(p);
                    }
                }
                View baseView = new View();
                baseView.Name = wizardName;
                baseView.Control = "WizardFXControl";
                baseView.Title = "Criteria Wizard";
                baseView.Views = new ViewViews();
                baseView.Views.ViewRef = steps.ToArray();
                baseView.Params = paramList.ToArray();
                wizard = baseView;
            }
            return wizard;
        }

        /// <summary>
        /// One "HiddenStep" parameter per step whose control is hidden; a name absent from
        /// _wizardSteps gives an empty list.
        /// </summary>
        private List<Param> GetHiddenSteps(string name)
        {
            List<Param> result = new List<Param>();
            if (_wizardSteps.ContainsKey(name))
            {
                foreach (ListWizardStep step in _wizardSteps[name])
                {
                    if (step.Control.IsHidden)
                    {
                        result.Add(new Param() { Name = "HiddenStep", Value = step.Name });
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Depth-first: parents first, then the step, then its children. Removing the entry before
        /// recursing stops revisits and cycles. Chain A→B→C started at B: B removed, A added (its
        /// child B is gone), then B, then C, giving A, B, C.
        /// </summary>
        private void GenerateWizardSteps(string name, List<ViewRef> steps, List<string> stepsMap, List<ListWizardStep> perWizardStep)
        {
            if (_stepDictionary.ContainsKey(name))
            {
                ListWizardStep step = _stepDictionary[name];
                _stepDictionary.Remove(name);
                // A step without a control is removed but neither added nor followed to its
                // dependencies.
                if (step.Control != null)
                {
                    if (step.ParentDependencies != null && step.ParentDependencies.Count > 0)
                    {
                        step.ParentDependencies.ForEach(item => GenerateWizardSteps(item, steps, stepsMap, perWizardStep));
                    }

                    steps.Add(step.CreateViewRef());
                    stepsMap.Add(step.Key);
                    perWizardStep.Add(step);

                    if (step.ChildDependencies != null && step.ChildDependencies.Count > 0)
                    {
                        step.ChildDependencies.ForEach(item => GenerateWizardSteps(item, steps, stepsMap, perWizardStep));
                    }

                }
            }
        }

        /// <summary>
        /// Only wizards built in this call appear in generatedSteps; each of their steps' controls
        /// gets a "show" action for the wizard, whose final parameter is the step's position as
        /// StartStepIndex, e.g. the third step gives "2".
        /// </summary>
        private void CreateActions(Dictionary<string, List<ListWizardStep>> generatedSteps)
        {
            foreach (View wizard in _wizards)
            {
                if (generatedSteps.ContainsKey(wizard.Name))
                {
                    for (int i = 0; i < generatedSteps[wizard.Name].Count; i++)
                    {
                        ListWizardStep step = generatedSteps[wizard.Name][i];
                        if (step.Control != null)
                        {
                            Action show = new Action();
                            show.Command = "show";
                            show.Title = "Edit";
                            show.Name = wizard.Name + "Show";
                            show.ViewName = wizard.Name;
                            show.Params = new Param[] { new Param 
                                {
                                    Name = "StepName", 
                                    Value = step.Name,
                                    ViewField = "StepName"
                                }
                            };

                            show.Params = new Param[] { new Param 
                                {
                                    Name = "StartStepIndex", 
                                    Value = i.ToString(),
                                    ViewField = "StartStepIndex"
                                }
                            };

                            step.Control.SetAction(show);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The key is the prefix alone, except for a DSCWizardCriteriaHolder on a FramePage inside
        /// EditDashboardReportCriteria, where "_" + EventSource value + "_" + window guid is
        /// appended; a missing EventSource parameter makes First throw.
        /// </summary>
        private ListWizardStep CreateNewStep(string name)
        {
            string qualifier = string.Empty;

            if (_wizardCriteriaHolder != null && _wizardCriteriaHolder is DSCWizardCriteriaHolder && _wizardCriteriaHolder.Page is FramePage && _wizardCriteriaHolder.Parent is EditDashboardReportCriteria)
            {
                FramePage framePage = _wizardCriteriaHolder.Page as FramePage;
                Action action = UMPConfigurationManager.DeserializeAnAction(framePage.SerializedAction);
                qualifier = "_" + action.Params.First(p => p.Name == "EventSource").Value;
                qualifier = qualifier + "_" + framePage.WindowGuid.ToString();
            }
            return new ListWizardStep(_currentPrefix + qualifier);
        }

        /// <summary>
        /// Returns the existing step or registers a new one, and sets Name either way.
        /// </summary>
        private ListWizardStep GetStep(string name)
        {
            ListWizardStep step;

            if (_stepDictionary.ContainsKey(name))
            {
                step = _stepDictionary[name];
            }
            else
            {
                step = CreateNewStep(name);
                _stepDictionary.Add(name, step);
            }
            step.Name = name;
            return step;
        }
    }


    /// <summary>
    /// Data gives the private dictionary as IReadOnlyDictionary through the wrapper; changes go
    /// only through ClearData and AddData.
    /// </summary>
    public class ListCriteriaInfo
    {
        /// <summary>
        /// Incremented once per construction; the id feeds the default name and ToString.
        /// </summary>
        private static int _nextID;

        #region Internal members
        private int _id;
        private Dictionary<object, DataItem> _data;
        private ReadOnlyDictionaryWrapper<object,DataItem> _readOnlyData;
        #endregion

        #region Properties
        public string CriteriaName { get; private set; }
        public string CriteriaTitle { get; private set; }
        public string Qualifier { get; private set; }
        public IReadOnlyDictionary<object,DataItem> Data { get { return _readOnlyData; } }
        public string DisplayTitle { get; set; }
        public List<string> Dependencies { get; set; }
        public bool IsNegated { get; set; }
        public bool AllowEmptySelection { get; set; }
        public LookupItem[] AvailableValues { get; set; }
        public bool IsHidden { get; set; }
        public string UpdateCriteriaPanelID{ get; set; }
        #endregion

        #region Construction
        public ListCriteriaInfo(string criteriaName, string criteriaTitle, string qualifier)
        {
            _id = _nextID++;
            // A null name becomes "dummy" plus the id, e.g. id 7 gives "dummy7"; a null title
            // falls back to the name, and a null or "EmptyQualifier" qualifier becomes empty.
            CriteriaName = criteriaName ?? "dummy" + _id;
            CriteriaTitle = criteriaTitle ?? CriteriaName;
            Qualifier = (qualifier == null || qualifier == "EmptyQualifier") ? string.Empty : qualifier;
            _data = new Dictionary<object, DataItem>();
            _readOnlyData = new ReadOnlyDictionaryWrapper<object, DataItem>(_data);
        } 
        #endregion

        #region Methods
        /// <summary>
        /// Values and DisplayValues come from one snapshot list, so index i in each refers to the
        /// same entry; display values are the HTML-encoded text.
        /// </summary>
        public QueryCriteriaItem ConvertToQueryCriteriaItem()
        {
            var currentData = Data.ToList();
            return new QueryCriteriaItem()
            {
                IsNegated = this.IsNegated, 
                DisplayValues = new List<string>(currentData.Select((kvp) => kvp.Value.Html).ToArray()),
                Values = new List<object>(currentData.Select((kvp) => kvp.Key).ToArray()),
                Qualifier = this.Qualifier
            };
        } 
        #endregion

        #region Clear & Add
        public void ClearData()
        {
            _data.Clear();
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when the key is already present; the overloads
        /// below do the same for any duplicate.
        /// </summary>
        public void AddData(object key, string value)
        {
            _data.Add(key, new DataItem(value));
        }

        public void AddData(IEnumerable<KeyValuePair<object, string>> newData)
        {
            foreach (var kvp in newData)
                _data.Add(kvp.Key, new DataItem(kvp.Value));
        }

        public void AddData(IEnumerable<KeyValuePair<object, DataItem>> newData)
        {
            foreach (var kvp in newData)
                _data.Add(kvp.Key, kvp.Value);
        }
        #endregion

        #region ToString
        public override string ToString()
        {
            return string.Format("ListCriteriaInfo[{0},{1}]: Data.Count={2}", CriteriaName, _id, _data.Count);
        } 
        #endregion

        /// <summary>
        /// Text keeps the stored value; Html encodes it again on each read.
        /// </summary>
        public class DataItem
        {
            public string Text { get; private set; }
            public string Html
            {
                // Text can already be encoded. For example, "it's" is stored as "it&#39;s" and
                // comes out here as "it&amp;#39;s".
                get { return HttpUtility.HtmlEncode(Text); } /* Replaces "'" with "&#39;" */
            }

            /// <summary>
            /// Only values containing an apostrophe are encoded, e.g. "it's" becomes
            /// "it&amp;#39;s"; other values are stored as given, and a null value throws on
            /// Contains.
            /// </summary>
            public DataItem(string value)
            {
                // special characters made mess in selected filter through json, temporary need to encode here and HttpUtility.HtmlDecode in filter handler
                if(value.Contains('\''))
                    Text= HttpUtility.HtmlEncode(value);
                else
                    Text = value;
            }
        }
    }
}
