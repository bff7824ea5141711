/*
 * Holds the editable state of list criteria selectors inside a wizard and links selectors that
 * depend on each other. The container registers each ListCriteriaSelector by its InfoKey, creating
 * an item that copies the selected entries and negation from the session's ListCriteriaInfo. It
 * also attaches the selector's handlers to each criterion it depends on. Add, remove, clear and
 * negate on an item notify the container, which calls the handlers registered for that criterion's
 * name. Edits stay in the item copies until the wizard's after-save event, when every item writes
 * them back into its ListCriteriaInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Common;
using TormeVan.Base;
using TormeVan.Common.SessionHelper;
using TormeVan.CommonUI;
using TormeVan.Controls.CriteriaControls;

namespace TormeVan.Controls.Wizards
{
    /// <summary>
    /// Represents data required to correct edit items in SelectForm
    /// </summary>
    public class ListCriteriaInfoContainerItem
    {
        public ListCriteriaInfo _criteriaInfo { get; protected set; }
        public bool _isNegated { get; protected set; }

        /// <summary>
        /// contains all existing data  that this selector can edit. 
        /// Note! field may be cleared before loading, because SessionContainer stores data for all users. 
        /// To avoid it we load data on demand
        /// </summary>
        public Dictionary<object, string> _sourceData { get; set; }
        /// <summary>
        /// contains selected only data
        /// </summary>
        public Dictionary<object, string> _selectorData { get; set; }

        /// <summary>
        /// SourceData should be cleared and reloaded new data.
        /// </summary>
        public bool _needsReloadSourceData { get; set; }

        private string _infoKey;
        private ListCriteriaInfoForWizardContainer _container;

        /// <summary>
        /// The InfoKey prefix picks the session collection: "AddNewAlertAction" or
        /// "EditSavedAlertAction" keys use the alert list, and "RuleAdd", "RuleEdit" or "RuleCopy"
        /// keys use the rule list. Any other key uses the window's list; for example, "RuleEdit_x"
        /// is looked up among the rules. A key missing from the chosen collection throws.
        /// </summary>
        public ListCriteriaInfoContainerItem(string infoKey, ListCriteriaInfoForWizardContainer container)
        {
            _infoKey = infoKey;
            _container = container;

            string controlName = infoKey;
            SessionContainer.ListCriteriaInfoByControlName listCriteriaSelectorBy = null;
            if (controlName.StartsWith("AddNewAlertAction") || controlName.StartsWith("EditSavedAlertAction"))
                listCriteriaSelectorBy = container.ListCriteriaContainerAlerts;
            else if (controlName.StartsWith("RuleAdd") || controlName.StartsWith("RuleEdit") || controlName.StartsWith("RuleCopy"))
                listCriteriaSelectorBy = container.ListCriteriaContainerRules;
            else
                listCriteriaSelectorBy = container.ListCriteriaContainer;

            if (listCriteriaSelectorBy.Data.ContainsKey(controlName))
                _criteriaInfo = listCriteriaSelectorBy.Data[controlName];
            else throw new Exception("Criteria data not found: " + infoKey);

            _isNegated = _criteriaInfo.IsNegated;

            // A separate copy of key and Text pairs, so edits leave the session info untouched
            // until SaveChanges.
            _selectorData = new Dictionary<object, string>(_criteriaInfo.Data.Count);
            _selectorData.Add(_criteriaInfo.Data.Select(kv => new KeyValuePair<object, string>(kv.Key, kv.Value.Text)));

            _sourceData = new Dictionary<object, string>();

            // Source data starts empty and is flagged for reload, so it is filled on demand.
            _needsReloadSourceData = true;
        }

        /// <summary>
        /// A key that is already present is ignored without notification; otherwise dependents of
        /// this item's CriteriaName are told about the addition.
        /// </summary>
        public void AddSelectorItem(object key, string value)
        {
            if (!_selectorData.ContainsKey(key))
            {
                _selectorData.Add(key, value);
                _container.SelectorDataChanged(_criteriaInfo.CriteriaName, ChangesType.Add, this);
            }
        }

        public void RemoveSelectorItem(object key)
        {
            if (_selectorData.ContainsKey(key))
            {
                _selectorData.Remove(key);
                _container.SelectorDataChanged(_criteriaInfo.CriteriaName, ChangesType.Remove, this);
            }
        }

        /// <summary>
        /// Notifies only when something was actually removed.
        /// </summary>
        public void ClearSelectorData()
        {
            if (_selectorData.Count > 0)
            {
                _selectorData.Clear();
                _container.SelectorDataChanged(_criteriaInfo.CriteriaName, ChangesType.Clear, this);
            }
        }

        /// <summary>
        /// Setting the same negation again is a no-op with no notification.
        /// </summary>
        public void ChangeNegate(bool isNegated)
        {
            if (_isNegated != isNegated)
            {
                _isNegated = isNegated;
                _container.SelectorDataChanged(_criteriaInfo.CriteriaName, ChangesType.ChangeNegate, this);
            }
        }

        /// <summary>
        /// Lets the selectors that depend on this criterion add their affected items to the list
        /// passed by reference.
        /// </summary>
        public void GetAffectedDependentItems(ref List<ListCriteriaInfoContainerItem> items)
        {
            _container.GetAffectedDependentItems(_criteriaInfo.CriteriaName, ref items);
        }

        /// <summary>
        /// Replaces the session info's data with the edited copy, clearing before adding, then sets
        /// the negation.
        /// </summary>
        public void SaveChanges()
        {
            _criteriaInfo.ClearData();
            _criteriaInfo.AddData(_selectorData);
            _criteriaInfo.IsNegated = _isNegated;
        }
    }

    /// <summary>
    /// Represents a container, containing all data for all selectors.
    /// </summary>
    public class ListCriteriaInfoForWizardContainer
    {
        /// <summary>
        /// One pair of multicast delegates per depended-on criterion name; each dependent
        /// selector's methods are combined into them.
        /// </summary>
        protected class DependenciesHandlers
        {
            public ListInfoChangedHandler ChangedHandler;
            public GetAffectedListInfosHandler GetAffectedDependentItemsHandler;
        }

        protected SelrifenBaseWizardControl currentWizardReference;



        /// <summary>
        /// This list is keyed by the current window Guid; the alert and rule lists are taken from
        /// the session container without a window.
        /// </summary>
        public SessionContainer.ListCriteriaInfoByControlName ListCriteriaContainer
        {
            get { return currentWizardReference.SessionContainer.GetListCriteriaInfoForCriteriaSelector(CurrentWindowGuid); }
        }

        public SessionContainer.ListCriteriaInfoByControlName ListCriteriaContainerAlerts
        {
            get { return currentWizardReference.SessionContainer.ListCriteriaContainerAlerts; }
        }

        public SessionContainer.ListCriteriaInfoByControlName ListCriteriaContainerRules
        {
            get { return currentWizardReference.SessionContainer.ListCriteriaContainerRules; }

        }

        public Guid CurrentWindowGuid
        {
            get { return currentWizardReference.CurrentBaseWindowGuid; }

        }

        /// <summary>
        /// Keyed by InfoKey; an item is created on first registration and reused when the same key
        /// registers again.
        /// </summary>
        public Dictionary<string, ListCriteriaInfoContainerItem> _dataInfo = new Dictionary<string, ListCriteriaInfoContainerItem>();

        /// <summary>
        /// Keyed by the criterion name a selector depends on, not by the selector's own key.
        /// </summary>
        protected Dictionary<string, DependenciesHandlers> dependenciesHandlers = new Dictionary<string, DependenciesHandlers>();

        /// <summary>
        /// Only the first wizard reference in a request is kept, so the page and after-save
        /// handlers are attached once until Page_Unload clears it; the after-save hook needs a
        /// WizardFX.
        /// </summary>
        public void SetWizardReference(SelrifenBaseWizardControl wizardReference)
        {
            if (currentWizardReference == null)
            {
                currentWizardReference = wizardReference;
                currentWizardReference.Page.Unload += new EventHandler(Page_Unload);
                currentWizardReference.Page.PreRenderComplete += new EventHandler(Page_PreRenderComplete);

                var wizardFX = currentWizardReference as WizardFX;
                if (wizardFX != null)
                    wizardFX.RunActionAfterSaving += SaveChanges;
            }
        }

        public void RegisterControl(ListCriteriaSelector listCriteriaSelector)
        {
            SetWizardReference(listCriteriaSelector.WizardReference);

            if (!_dataInfo.ContainsKey(listCriteriaSelector.InfoKey))
                _dataInfo.Add(listCriteriaSelector.InfoKey, new ListCriteriaInfoContainerItem(listCriteriaSelector.InfoKey, this));

            var item = _dataInfo[listCriteriaSelector.InfoKey];

            // Each name in the item's Dependencies gets this selector's change and affected-items
            // handlers.
            AddDependenciesHandlers(item._criteriaInfo.Dependencies, listCriteriaSelector);

            // The selector edits through the shared item, not the session data directly.
            listCriteriaSelector.DataItem = item;
        }

        /// <summary>
        /// Returns the data item that represents given criteria
        /// </summary>
        public ListCriteriaInfoContainerItem GetDataItemByName(string name)
        {
            // Linear search by CriteriaName rather than InfoKey; the first match is returned, or
            // null when none matches.
            foreach (var item in _dataInfo)
            {
                if (item.Value._criteriaInfo.CriteriaName == name)
                {
                    return item.Value;
                }
            }
            return null;
        }

        public void SelectorDataChanged(string name, ChangesType changesType, ListCriteriaInfoContainerItem dataItemDepend)
        {
            // With no dependents registered for the name, a change goes unannounced.
            if (dependenciesHandlers.ContainsKey(name))
                dependenciesHandlers[name].ChangedHandler(changesType, dataItemDepend);
        }

        public void GetAffectedDependentItems(string name, ref List<ListCriteriaInfoContainerItem> items)
        {
            if (dependenciesHandlers.ContainsKey(name))
                dependenciesHandlers[name].GetAffectedDependentItemsHandler(ref items);
        }

        protected void Page_PreRenderComplete(object sender, EventArgs e)
        {
            // On a FramePage with zero or one registered item, the wizard buttons are set with two
            // false and two true flags.
            if (currentWizardReference.Page is FramePage && _dataInfo.Count < 2)
            {
                (currentWizardReference.Page as FramePage).SetWizardButtonsVisibility(false, false, true, true);
            }
        }

        protected void Page_Unload(object sender, EventArgs e)
        {
            // Handlers point at this request's selector controls, so they are dropped at unload;
            // _dataInfo isn't reset here.
            dependenciesHandlers = new Dictionary<string, DependenciesHandlers>();
            currentWizardReference = null;
        }

        protected void AddDependenciesHandlers(List<string> dependencies, ListCriteriaSelector listCriteriaSelector)
        {
            if (dependencies != null)
            {
                if (dependencies.Count > 0)
                {
                    foreach (var depend in dependencies)
                    {
                        DependenciesHandlers dependenciesHandler;
                        if (!dependenciesHandlers.ContainsKey(depend))
                        {
                            dependenciesHandler = new DependenciesHandlers();
                            dependenciesHandlers.Add(depend, dependenciesHandler);
                        }
                        else
                        {
                            dependenciesHandler = dependenciesHandlers[depend];
                        }

                        dependenciesHandler.ChangedHandler += listCriteriaSelector.Dependence_Changed;
                        dependenciesHandler.GetAffectedDependentItemsHandler += listCriteriaSelector.GetAffectedDependentItems;
                    }
                }
            }
        }

        /// <summary>
        /// Runs after the wizard saves and writes every item's edits back to its session info.
        /// </summary>
        protected void SaveChanges(object sender, RunActionAfterSavingEventArgs e)
        {
            foreach (var item in _dataInfo.Values)
            {
                item.SaveChanges();
            }
        }
    }
}
