/*
 * Wizard state is kept in one Hashtable stored in the action buffer under DataContainerKey, so it
 * survives only as long as the buffer handed over by LoadData. The table holds four entries: the
 * user's data table, a changed flag, the list of visited step numbers and the active step index.
 * Every accessor creates the outer table, and its own entry, on first use. If the buffer is null,
 * SetValueToBuffer stores nothing, so each access starts from a fresh table and nothing is kept.
 * OnLoadImpl picks Add or Edit mode from the action command.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TormeVan.CommonUI;

namespace TormeVan.Base
{
    public class SelrifenBaseWizardControl : SelrifenBaseViewControl
    {
        #region Fields and properties

        public Guid CurrentBaseWindowGuid
        {
            get { return CurrentWindowGuid; }
        }

        /// <summary>
        /// Set type of wizard form Add or Edit
        /// </summary>
        public TypeOfWizard TypeWizardControl { get; set; }

        /// <summary>
        /// Returns the same list as Parameters. It is filled by ParseRealParams during LoadData and
        /// is null until then.
        /// </summary>
        public List<SelrifenEventParam> Params
        {
            get
            {
                return parameters;
            }
        }

        /// <summary>
        /// Fixed keys of the entries inside the outer buffer Hashtable. They are unique only within
        /// that table, which derived wizards can move to another buffer slot by overriding
        /// DataContainerKey.
        /// </summary>
        private String DataKey { get { return "data"; } }
        private String ActiveStepKey { get { return "active_step"; } }
        private String NavigationKey { get { return "navigation"; } }
        private String DataContainerChangedKey { get { return "DataContainerChanged"; } }

        /// <summary>
        /// Buffer key of the wizard's outer Hashtable. Override it so that two wizards sharing a
        /// buffer do not overwrite each other's state.
        /// </summary>
        public virtual String DataContainerKey
        {
            get
            {
                return "SelrifenBaseWizardControl";
            }
        }

        public Hashtable DataContainer
        {
            get
            {
                Hashtable hashTable = GetValueFromBuffer(DataContainerKey) as Hashtable;
                if (hashTable == null)
                {
                    hashTable = new Hashtable();
                    SetValueToBuffer(DataContainerKey, hashTable);
                }
                if (!hashTable.ContainsKey(DataKey))
                {
                    hashTable.Add(DataKey, new Hashtable());
                }
                return hashTable[DataKey] as Hashtable;
            }
            // Replaces the whole inner data table. If null is assigned, the key stays present, so
            // the getter then returns null instead of creating a new table.
            set
            {
                Hashtable hashTable = GetValueFromBuffer(DataContainerKey) as Hashtable;
                if (hashTable == null)
                {
                    hashTable = new Hashtable();
                    SetValueToBuffer(DataContainerKey, hashTable);
                }
                if (!hashTable.ContainsKey(DataKey))
                {
                    hashTable.Add(DataKey, value);
                }
                else
                {
                    hashTable[DataKey] = value;
                }
            }
        }

        /// <summary>
        /// Defaults to false, stored on first read. SetDataToDataContainer sets it to true; no code
        /// here resets it.
        /// </summary>
        public bool IsDataContainerChanged
        {
            get
            {
                Hashtable hashTable = GetValueFromBuffer(DataContainerKey) as Hashtable;
                if (hashTable == null)
                {
                    hashTable = new Hashtable();
                    SetValueToBuffer(DataContainerKey, hashTable);
                }
                if (!hashTable.ContainsKey(DataContainerChangedKey))
                {
                    hashTable.Add(DataContainerChangedKey, false);
                }
                return (bool)hashTable[DataContainerChangedKey];
            }
            set
            {
                Hashtable hashTable = GetValueFromBuffer(DataContainerKey) as Hashtable;
                if (hashTable == null)
                {
                    hashTable = new Hashtable();
                    SetValueToBuffer(DataContainerKey, hashTable);
                }
                if (!hashTable.ContainsKey(DataContainerChangedKey))
                {
                    hashTable.Add(DataContainerChangedKey, value);
                }
                else
                {
                    hashTable[DataContainerChangedKey] = value;
                }
            }
        }

        //List of numbers of all steps, when user visit them.
        public List<Int32> NavigationActivity
        {
            get
            {
                Hashtable hashTable = GetValueFromBuffer(DataContainerKey) as Hashtable;
                if (hashTable == null)
                {
                    hashTable = new Hashtable();
                    SetValueToBuffer(DataContainerKey, hashTable);
                }
                if (!hashTable.ContainsKey(NavigationKey))
                {
                    hashTable.Add(NavigationKey, new List<Int32>());
                }
                return hashTable[NavigationKey] as List<Int32>;
            }
        }

        //Index of active step.
        public Int32 ActiveStepIndex
        {
            get
            {

                Hashtable hashTable = GetValueFromBuffer(DataContainerKey) as Hashtable;
                if (hashTable == null)
                {
                    hashTable = new Hashtable();
                    SetValueToBuffer(DataContainerKey, hashTable);
                }
                if (!hashTable.ContainsKey(ActiveStepKey))
                {
                    Int32 startStepIndex = 0;
                    // A missing parameter yields String.Empty, and a failed TryParse sets
                    // startStepIndex to 0, so the wizard starts at step 0 unless configured. For
                    // example, StartStepIndex "2" starts at 2. The value is stored once, so later
                    // changes to the parameter are ignored.
                    Int32.TryParse(GetActionParameterByName("StartStepIndex"), out startStepIndex);
                    hashTable.Add(ActiveStepKey, startStepIndex);
                }
                return (Int32)hashTable[ActiveStepKey];
            }
            set
            {
                Hashtable hashTable = GetValueFromBuffer(DataContainerKey) as Hashtable;
                if (hashTable == null)
                {
                    hashTable = new Hashtable();
                    SetValueToBuffer(DataContainerKey, hashTable);
                }
                if (!hashTable.ContainsKey(ActiveStepKey))
                {
                    hashTable.Add(ActiveStepKey, value);
                }
                else
                {
                    hashTable[ActiveStepKey] = value;
                }
            }
        }

        public List<SelrifenEventParam> Parameters
        {
            get
            {
                return parameters;
            }
        }

        #endregion

        /// <summary>
        /// Get view action parameter value.
        /// </summary>
        /// <param name="name">Parameter name.</param>
        /// <returns>String value.</returns>
        public String GetActionParameterByName(String name)
        {
            // Takes the first parameter whose name matches exactly. It returns String.Empty when
            // there is no action, the action has no parameters, or no name matches.
            if (action != null && action.Params != null && action.Params.Length != 0)
            {
                Param param = Array.Find(action.Params,
                    delegate(Param p) { return p.Name == name; });
                if (param != null)
                    return param.Value;
            }
            return String.Empty;
        }

        /// <summary>
        /// Get server configuration view parameter value.
        /// </summary>
        /// <param name="name">Parameter name.</param>
        /// <returns>Param function return type.</returns>
        public Param GetViewParameterByName(String name)
        {
            // Looks the parameter up in the configured view named by the action, not in the
            // action's own parameters. Returns null when there is no action or view name.
            if (action != null && !String.IsNullOrEmpty(action.ViewName))
                return GetParameterByName(name, action.ViewName);
            return null;
        }

        /// <summary>
        /// Set data to data container.
        /// </summary>
        /// <param name="key">Data container key.</param>
        /// <param name="value">Data container value.</param>
        public void SetDataToDataContainer(Object key, Object value)
        {
            // Each DataContainer read fetches the inner table from the buffer again. Every write
            // through this method marks the container as changed.
            if (DataContainer.ContainsKey(key))
            {
                DataContainer[key] = value;
            }
            else
            {
                DataContainer.Add(key, value);
            }
            IsDataContainerChanged = true;
        }


        /// <summary>
        /// Get data from data container.
        /// </summary>
        /// <param name="key">Key value.</param>
        /// <returns>Object value.</returns>
        public Object GetDataFromDataContainer(Object key)
        {
            if (DataContainer.ContainsKey(key))
            {
                return DataContainer[key];
            }
            return null;
        }

        protected override void OnClearParams()
        {
            base.OnClearParams();
            // Clears the existing list in place, so any reference obtained earlier through Params
            // or Parameters also becomes empty. LoadData calls this before ParseRealParams assigns
            // a new list.
            if (parameters != null)
                parameters.Clear();
        }

        #region Presets

        protected override void OnLoadImpl()
        {
            base.OnLoadImpl();
            // Only the command "Edit" selects Edit mode; any other command selects Add. With no
            // action, the mode from an earlier load is kept.
            if (action != null)
            {
                switch (action.Command)
                {
                    case "Edit":
                        TypeWizardControl = TypeOfWizard.Edit;
                        break;
                    case "Add":
                        TypeWizardControl = TypeOfWizard.Add;
                        break;
                    default:
                        TypeWizardControl = TypeOfWizard.Add;
                        break;
                }
            }
        }

        #endregion

        /// <summary>
        /// Wizards always report themselves as popups, unlike the base view, which returns false.
        /// </summary>
        public override bool IsPopup
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Check and save all changes.
        /// </summary>
        /// <returns>True if value at current step is right, false otherwise.</returns>
        public virtual Boolean SaveChanges()
        {
            return true;
        }

        /// <summary>
        /// Method for leaving wizard control.
        /// </summary>
        public virtual void LeaveWizard()
        {
        }

        protected virtual void SetDefaultValues()
        {
        }

        public override void RestoreValues()
        {
            base.RestoreValues();
        }
    }

}
