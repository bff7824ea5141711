/*
 * Turns one criteria-control XML element into a CriteriaControl, then builds the matching user
 * control for a page. The constructor reads the element's attributes into flags and titles. For
 * each child element it records a ControlPropertyName-to-CriteriaName pair and a
 * CriteriaMetadataAttributes keyed by CriteriaName. CreateBaseCriteriaControl later loads the user
 * control whose path the application configuration maps to ControlName and copies those settings
 * onto it. It then fills the control's criteria items from saved report values or, failing those,
 * from each child's default value, once per qualifier the control declares.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Xml;

using TormeVan.Common.SessionHelper;
using TormeVan.Controls.CriteriaControls;
using TormeVan.CommonUI;
using TormeVan.PelroRix;

namespace TormeVan.Controls.CriteriaFX
{
    /// <summary>
    /// Per-criterion settings read from one child element; the two timezone flags can only become
    /// true for a child whose ControlPropertyName is TimeZone.
    /// </summary>
    public class CriteriaMetadataAttributes
    {
        /// <summary>
        /// DefaultValue property
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// Define the data source to the control
        /// </summary>
        public string DataLink { get; set; }
        
        /// <summary>
        /// Include the backup server timezone in the time zone criteria control
        /// </summary>
        public bool IncludeBackupServerTimezone { get; set; }

        /// <summary>
        /// Include only the backup server timezone in the time zone criteria control
        /// </summary>
        public bool BackupServerTimeOnly { get; set; }
    }

    public class CriteriaControl
    {
        public string ControlName { get; set; }

        public string ControlTitle { get; set; }

        public string ControlMode { get; set; }

        /// <summary>
        /// Maps each child's ControlPropertyName to its CriteriaName; a repeated
        /// ControlPropertyName makes the constructor's Add throw ArgumentException.
        /// </summary>
        public Dictionary<string, string> CriteriaKeyNamePairs { get; set; }

        /// <summary>
        /// Keyed by CriteriaName, so two children with the same CriteriaName also make the
        /// constructor throw.
        /// </summary>
        public Dictionary<string, CriteriaMetadataAttributes> MetadataAttributes { get; set; }

        public bool IsHidden { get; set; }

        public bool IncludeTimeSelector { get; set; }

        public bool IncludePrevX { get; set; }

        public bool UseCsv { get; set; }

        public String DisplayTitle { get; set; }

        public string Advanced { get; set; }

        /// <summary>
        /// Boolean attributes are compared after ToLower, so "True" and "TRUE" count; any other
        /// text, or a missing attribute, gives false, except for IncludePrevX, which is true unless
        /// the attribute reads "false". ControlName is required: without it
        /// Attributes["ControlName"] is null and the first line throws NullReferenceException.
        /// </summary>
        public CriteriaControl(XmlNode criteriaControl)
        {
            ControlName = criteriaControl.Attributes["ControlName"].InnerText;
            ControlTitle = criteriaControl.Attributes["Title"] != null ?
                criteriaControl.Attributes["Title"].InnerText :
                string.Empty;

            IsHidden = criteriaControl.Attributes["IsHidden"] != null &&
                       criteriaControl.Attributes["IsHidden"].Value.ToLower() == "true" ? true : false;

            UseCsv = criteriaControl.Attributes["UseCsv"] != null &&
                        criteriaControl.Attributes["UseCsv"].Value.ToLower() == "true" ? true : false;

            // With no DisplayTitle attribute the shown title falls back to ControlTitle, which
            // itself falls back to an empty string.
            DisplayTitle = criteriaControl.Attributes["DisplayTitle"] != null 
                 ? criteriaControl.Attributes["DisplayTitle"].InnerText : ControlTitle;

            IncludeTimeSelector = criteriaControl.Attributes["IncludeTimeSelector"] != null &&
                        criteriaControl.Attributes["IncludeTimeSelector"].Value.ToLower() == "true" ? true : false;

            IncludePrevX = criteriaControl.Attributes["IncludePrevX"] != null &&
                        criteriaControl.Attributes["IncludePrevX"].Value.ToLower() == "false" ? false : true;

            Advanced = criteriaControl.Attributes["Advanced"] is null ? null : criteriaControl.Attributes["Advanced"].Value;

            ControlMode = criteriaControl.Attributes["Mode"] == null ? null : criteriaControl.Attributes["Mode"].InnerText;
                
            CriteriaKeyNamePairs = new Dictionary<string, string>();
            MetadataAttributes = new Dictionary<string, CriteriaMetadataAttributes>();

            // Every child node must carry ControlPropertyName and CriteriaName, since both are
            // read without a null check.
            foreach (XmlNode child in criteriaControl.ChildNodes)
            {
                CriteriaKeyNamePairs.Add(child.Attributes["ControlPropertyName"].InnerText,
                                         child.Attributes["CriteriaName"].InnerText);

                CriteriaMetadataAttributes attribute = new CriteriaMetadataAttributes();
                
                attribute.DefaultValue = child.Attributes["DefaultValue"] != null ?
                                            Convert.ToString(child.Attributes["DefaultValue"].InnerText) :
                                            string.Empty;
                
                attribute.DataLink = child.Attributes["DataLink"] != null ?
                                            Convert.ToString(child.Attributes["DataLink"].InnerText) :
                                            string.Empty;

                attribute.IncludeBackupServerTimezone = false;

                // Unlike the control-level flags, these two need the exact text "1" and apply only
                // to the TimeZone property; "true" leaves them false.
                if (child.Attributes["ControlPropertyName"] != null 
                        && child.Attributes["ControlPropertyName"].InnerText == "TimeZone" 
                        && child.Attributes["IncludeBackupServerTimezone"] != null
                        && child.Attributes["IncludeBackupServerTimezone"].InnerText  == "1")
                {
                    attribute.IncludeBackupServerTimezone = true;
                }

                attribute.BackupServerTimeOnly = false;

                if (child.Attributes["ControlPropertyName"] != null
                        && child.Attributes["ControlPropertyName"].InnerText == "TimeZone"
                        && child.Attributes["BackupServerTimeOnly"] != null
                        && child.Attributes["BackupServerTimeOnly"].InnerText == "1")
                {
                    attribute.BackupServerTimeOnly = true;
                }

                MetadataAttributes.Add(child.Attributes["CriteriaName"].InnerText, attribute);
            }
        }


        /// <summary>
        /// The returned control shares this object's MetadataAttributes dictionary but gets its own
        /// copy of CriteriaKeyNamePairs. savedReportCriteria may be null, in which case every
        /// criteria item comes from the schema defaults.
        /// </summary>
        public BaseCriteriaControl CreateBaseCriteriaControl(Dictionary<string, QueryCriteriaItem> savedReportCriteria, Page page, bool isCustomReport = false)
        {
            // ControlName selects the path of the user control to load, and the loaded control is
            // cast to BaseCriteriaControl.
            string controlPath = ApplicationConfiguration.Instance.GetCriteriaItemByName(this.ControlName).Value;

            BaseCriteriaControl newBaseCriteriaControl = page.LoadControl(controlPath) as BaseCriteriaControl;

            newBaseCriteriaControl.CriteriaMode = this.ControlMode;
            newBaseCriteriaControl.IncludeTimeSelector = this.IncludeTimeSelector;
            newBaseCriteriaControl.IncludePrevX = this.IncludePrevX;
            newBaseCriteriaControl.Advanced = this.Advanced;
            newBaseCriteriaControl.CriteriaTitle = this.ControlTitle;
            newBaseCriteriaControl.DisplayTitle = this.DisplayTitle;
            newBaseCriteriaControl.IsHidden = this.IsHidden;
            newBaseCriteriaControl.UseCsv = this.UseCsv;
            newBaseCriteriaControl.CriteriaKeyNamePairs =
                        new Dictionary<string, string>(this.CriteriaKeyNamePairs);

            newBaseCriteriaControl.CriteriaItems = new Dictionary<string, QueryCriteriaItem>();
            newBaseCriteriaControl.CriteriaSchemaDefaultItems = new Dictionary<string, string>();
            newBaseCriteriaControl.IsCustomReport = isCustomReport;
            newBaseCriteriaControl.MetadataAttributes = MetadataAttributes;

            List<string> qualifiers = newBaseCriteriaControl.Qualifiers;

            // set default if qualifiers is null or empty
            if (qualifiers == null || qualifiers.Count == 0)
            {
                // The EmptyQualifier sentinel makes the loop below use the bare CriteriaName as
                // key, so a control without qualifiers still gets one item per criterion.
                qualifiers = new List<string>() { "EmptyQualifier" };
            }

            // populate Dictionary<QCI> for each key in MetadataAttributes
            foreach (var item in MetadataAttributes)
            {
                // for each string in qualifiers if savedReportCriteria contains the value.qualifier(s)
                // prefix the string with the value
                foreach (object q in qualifiers)
                { 
                    // For example CriteriaName "Period" with qualifiers "From" and "To" yields
                    // keys "Period.From" and "Period.To"; with the sentinel the key is just
                    // "Period".
                    string item_q = (q.ToString() == "EmptyQualifier") ? item.Key : item.Key + "." + q;

                    // check for qualified savedReportCriteria items - add them to CriteriaItems
                    if (savedReportCriteria != null && savedReportCriteria.ContainsKey(item_q))
                    {
                        newBaseCriteriaControl.CriteriaItems.Add(item_q, savedReportCriteria[item_q]);
                    }
                    else if (!newBaseCriteriaControl.CriteriaItems.ContainsKey(item_q))
                    {
                        // A saved value wins; otherwise the schema default string is converted by
                        // the control itself, and a key already present is left alone.
                        newBaseCriteriaControl.CriteriaItems.Add(item_q
                            , newBaseCriteriaControl.ConvertValueFromString(item.Value.DefaultValue));
                    }
                }

                // Raw default strings are kept per unqualified CriteriaName, independent of
                // qualifiers.
                newBaseCriteriaControl.CriteriaSchemaDefaultItems.Add(item.Key, item.Value.DefaultValue);
            }

            // This assigns the same dictionary, not a copy, so later changes to CriteriaItems also
            // show in DefaultCriteriaItems.
            newBaseCriteriaControl.DefaultCriteriaItems = newBaseCriteriaControl.CriteriaItems;

            return newBaseCriteriaControl;
        }
    }
}
