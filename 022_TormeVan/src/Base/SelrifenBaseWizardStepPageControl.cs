/*
 * Base for one step of a wizard. It tracks whether the step is active and whether it has been
 * active on an earlier request, using a flag that SaveViewState writes into view state. It reads
 * the hosting wizard's parsed action parameters through WizardReference, which must be set before
 * any of the input helpers run.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;

namespace TormeVan.Base
{
    public class SelrifenBaseWizardStepPageControl : SelrifenBaseViewControl
    {
        #region FIELDS

        protected const String indicatorStorageName = "SelrifenBaseWizardStepIndicatorStorage";

        private Boolean _isActive;

        #endregion

        #region PROPERTIES

        /// <summary>
        /// The flag is written only by SaveViewState while the step is active, so it becomes
        /// visible on a later postback once view state has been loaded.
        /// </summary>
        protected Boolean HasActivation
        {
            get
            {
                return (ViewState[indicatorStorageName] != null);
            }
        }

        /// <summary>
        /// True on the request on which the step is first shown active, before any active state has
        /// been saved to view state.
        /// </summary>
        public Boolean IsFirstActivation
        {
            get
            {
                return (IsActive && !HasActivation);
            }
        }

        public Boolean IsActive
        {
            get
            {
                return _isActive;
            }
            // The hooks fire only when the value actually changes, so assigning the same value
            // twice calls nothing.
            set
            {
                Boolean oldValue = _isActive;
                _isActive = value;
                if (_isActive != oldValue)
                {
                    if (_isActive)
                    {
                        OnStepActivated();
                    }
                    else
                    {
                        OnStepDeactivated();
                    }
                }
            }
        }

        public Int32 StepIndex
        {
            get;
            set;
        }

        public SelrifenBaseWizardControl WizardReference
        {
            get;
            set;
        }

        #endregion

        protected override object SaveViewState()
        {
            if (IsActive)
            {
                ViewState[indicatorStorageName] = true;
            }

            return base.SaveViewState();
        }

        #region OVERRIDES

        protected override void OnLoadImpl()
        {
            base.OnLoadImpl();

            // Runs inside LoadData after actions are loaded. Data is initialised first so that
            // SetDefaultValues can rely on it.
            InitializeData();
            SetDefaultValues();
        }

        #endregion

        #region LIFE CIRCLE

        protected virtual void OnStepActivated()
        {
            
        }

        protected virtual void OnStepDeactivated()
        {
            
        }

        public virtual void InitializeData()
        {
        }

        public virtual void StoreDataToContainer()
        {
        }

        public virtual void RestoreDataFromContainer()
        {
        }

        public virtual void SetDefaultValues()
        {
        }

        public virtual Boolean ValidateValues()
        {
            return true;
        }

        public virtual void ClearDataContainer()
        {
            
        }

        #endregion

        /// <summary>
        /// Update table selection.
        /// </summary>
        public virtual void UpdateItemsSelection()
        {
        }

        protected List<String> GetSelectedItems(String paramName)
        {
            List<String> result = new List<String>();
            // Yields one entry per parsed wizard parameter, read under paramName. It fails if
            // WizardReference has not been set.
            if (WizardReference.Parameters == null)
                return result;
            List<SelrifenEventParam> wizParams = WizardReference.Parameters;
            if (wizParams == null)
            {
                return result;
            }
            foreach (SelrifenEventParam data in wizParams)
            {
                String reccid = data.Parameters[paramName];
                result.Add(reccid);
            }
            return result;
        }

        protected String[] GetIdsFromParameters(String paramName)
        {
            List<String> reccids = GetSelectedItems(paramName);
            // Returns null rather than an empty array when nothing is selected.
            if (reccids.Count > 0)
                return reccids.ToArray();
            return null;
        }

        protected Int32 GetFromInputParams(String key)
        {
            Int32 result = 0;
            // Reads only the first parsed parameter. It returns 0 when the key is absent or the
            // value is not an integer.
            if (WizardReference.Parameters != null && WizardReference.Parameters.Count > 0 && WizardReference.Parameters[0].Parameters != null && WizardReference.Parameters[0].Parameters.ContainsKey(key))
                Int32.TryParse(WizardReference.Parameters[0].Parameters[key], out result);
            return result;
        }

        protected String GetStringFromInputParams(String key, Boolean onNullReturnEmptyString)
        {
            if (WizardReference.Parameters != null && WizardReference.Parameters.Count > 0 && WizardReference.Parameters[0].Parameters != null && WizardReference.Parameters[0].Parameters.ContainsKey(key))
                return WizardReference.Parameters[0].Parameters[key];
            else
            {
                // When onNullReturnEmptyString is false, a missing key throws instead of returning
                // "".
                if (onNullReturnEmptyString)
                {
                    return "";
                }
                else
                {
                    throw new Exception(String.Format("Missing column parameter: expected column \"{0}\" string", key));
                }
            }
        }

        protected Guid GetGuidFromInputParams(String key)
        {
            // A missing key always throws. A value that is not in GUID format makes the Guid
            // constructor throw.
            if (WizardReference.Parameters != null && WizardReference.Parameters.Count > 0 && WizardReference.Parameters[0].Parameters != null && WizardReference.Parameters[0].Parameters.ContainsKey(key))
                return new Guid(WizardReference.Parameters[0].Parameters[key]);
            throw new Exception(String.Format("Missing column parameter: expected column \"{0}\" with GUID as string", key));
        }


        protected void SetSelectedItem(DropDownList wdd, Int32 value)
        {
            // The value -1 selects the first item. For any other value, the item whose value text
            // matches is chosen, for example 5 matches "5". If no item matches, the current
            // selection is left unchanged.
            ListItem newItem = (value != -1) ? wdd.Items.FindByValue(value.ToString()) : wdd.Items[0];

            if (newItem != null)
                wdd.SelectedIndex = wdd.Items.IndexOf(newItem);
        }

    }
}
