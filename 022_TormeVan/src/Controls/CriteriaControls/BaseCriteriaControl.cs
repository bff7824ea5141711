using System;
using System.Collections.Generic;
using System.Web.UI;

using TormeVan.PelroRix;
using TormeVan.Controls.CriteriaFX;

namespace TormeVan.Controls.CriteriaControls
{
    /// <summary>
    /// Base criteria control
    /// </summary>
    public abstract class BaseCriteriaControl : UserControl
    {
        public const string EmptyQualifier = "EmptyQualifier";
        public const string ValueAlias = "Value";
        /// <summary>
        /// Used for manage controls created from "Edit criteria options"
        /// </summary>
        public bool IsHidden = false;
        /// <summary>
        /// Validate is Criterion
        /// </summary>
        public bool ValidateCriterion { get; set; }
        /// <summary>
        /// Criteria title
        /// </summary>
        public virtual string CriteriaTitle { get; set; }
        /// <summary>
        /// Diplay Criteria title
        /// </summary>
        public virtual string DisplayTitle { get; set; }
        /// <summary>
        /// Criteria mode
        /// </summary>
        public virtual string CriteriaMode { get; set; }
        public virtual bool IncludeTimeSelector { get; set; }
        public virtual bool IncludePrevX { get; set; }
        public virtual string Advanced { get; set; }
        public virtual bool UseCsv { get; set; }
        public virtual bool IsTextFilter
        {
            get { return false; }
        }
        /// <summary>
        /// Criteria keyvalue pairs (criteraName:criteriaName)
        /// This is to avoid the case sensitive issue in criteria converter
        /// </summary>
        public virtual Dictionary<string, string> CriteriaKeyNamePairs { get; set; }
        /// <summary>
        /// Criteria keyvalue pairs
        /// </summary>
        public virtual Dictionary<string, QueryCriteriaItem> CriteriaItems { get; set; }
        /// <summary>
        /// Criteria default items
        /// qualifier:<criteria value>
        /// </summary>
        public virtual Dictionary<string, QueryCriteriaItem> DefaultCriteriaItems { get; set; }
        /// <summary>
        /// Criteria Schema default items
        /// qualifier:<criteria value>
        /// </summary>
        public virtual Dictionary<string, string> CriteriaSchemaDefaultItems { get; set; }
        /// <summary>
        /// Return true if report is custom type
        /// </summary>
        public virtual bool IsCustomReport { get; set; }

        /// <summary>
        /// Metadata criteria attributes
        /// </summary>
        public Dictionary<string, CriteriaMetadataAttributes> MetadataAttributes { get; set; }
        public bool IncludeBackupServerTime
        {
            get
            {
                CriteriaMetadataAttributes criteriaMetadataAttributes = null;
                if (MetadataAttributes.ContainsKey("TimeZone"))
                {
                    criteriaMetadataAttributes = MetadataAttributes["TimeZone"];
                }
                bool result = false;
                if (criteriaMetadataAttributes != null)
                {
                    result = criteriaMetadataAttributes.IncludeBackupServerTimezone;
                }
                return result;
            }
        }

        public bool IncludeDisplayBackupServerTimeCheckbox
        {
            get
            {
                return MetadataAttributes.ContainsKey("DisplayInBackupServerTime");
            }
        }

        public bool BackupServerTimeOnly
        {
            get
            {
                CriteriaMetadataAttributes criteriaMetadataAttributes = null;
                if (MetadataAttributes.ContainsKey("TimeZone"))
                {
                    criteriaMetadataAttributes = MetadataAttributes["TimeZone"];
                }
                bool result = false;
                if (criteriaMetadataAttributes != null)
                {
                    result = criteriaMetadataAttributes.BackupServerTimeOnly;
                }
                return result;
            }
        }

        public virtual string CriteriaName
        {
            get
            {
                if (string.IsNullOrEmpty(criteriaName))
                    criteriaName = (CriteriaKeyNamePairs != null && CriteriaKeyNamePairs.ContainsKey(ValueAlias)
                        ? CriteriaKeyNamePairs[ValueAlias]
                        : string.Empty);
                return criteriaName;
            }
        }

        protected string criteriaName;

        /// <summary>
        /// criteria qualifier list
        /// </summary>
        public virtual List<string> Qualifiers { get; set; }

        /// <summary>
        /// is valid flag
        /// </summary>
        public virtual bool isValid
        {
            get { return _isValid; }
            protected set { _isValid = value; }
        }

        /// <summary>
        /// UpdateCriteriaPanel - update panel ID
        /// </summary>
        public virtual string UpdateCriteriaPanelID { get; set; }

        /// <summary>
        /// Convert value from string
        /// </summary>
        /// <param name="value">value to convert</param>
        /// <returns>queryCriteria object</returns>
        public virtual QueryCriteriaItem ConvertValueFromString(string value)
        {
            QueryCriteriaItem queryCriteria = new QueryCriteriaItem();
            int n;
            if (int.TryParse(value, out n))
            {
                queryCriteria.Values = new List<object> { n };
            }
            else
            {
                queryCriteria.Values = new List<object> { value };
            }
            return queryCriteria;
        }
        /// <summary>
        /// Populate Values into CriteriaItems dictionary.
        /// </summary>
        public abstract void PopulateCriteriaItems(bool openSavedReport);
        /// <summary>
        /// Load data
        /// </summary>
        public abstract void LoadCriteria();

        public abstract void BindCriteria();

        public string GetFullCriteriaName(string qualifier)
        {
            return GetFullCriteriaName(CriteriaName, qualifier);
        }

        public static string GetFullCriteriaName(string criteriaName, string qualifier)
        {
            if (qualifier == EmptyQualifier || String.IsNullOrEmpty(qualifier))
            {
                return criteriaName;
            }
            return String.Format("{0}.{1}", criteriaName, qualifier);
        }

        public BaseCriteriaHolder GetCriteriaHolderControl(Control criteriaControl)
        {
            BaseCriteriaHolder holderControl = null;
            Control parent = criteriaControl;
            while (parent.Parent != null)
            {
                if (parent.Parent is BaseCriteriaHolder)
                {
                    holderControl = parent.Parent as BaseCriteriaHolder;
                    break;
                }
                parent = parent.Parent;
            }
            return holderControl;
        }

        /// <summary>
        /// Flag for valid state
        /// </summary>
        private bool _isValid = true;

    }
}
