/*
 * A checkbox-list criterion that serves both the ZeroBytes and Status titles. BindCriteria first
 * fills the list from this criterion's comma-separated default string, then re-checks saved
 * values. PopulateCriteriaItems gathers the checked values into one QueryCriteriaItem keyed by
 * CriteriaName. GetUncheckedItemsAsCsv and ConvertValueFromString convert selections to and from
 * CSV. At pre-render, CriteriaTitle chooses a two-column table or a one-column flow layout.
 */
namespace TormeVan.Controls.CriteriaControls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Zero Bytes criteria control
    /// </summary>
    public class ZeroByteControl : BaseCriteriaControl
    {
        /// <summary>
        /// Both titles are keys in _configureLayout and are compared with CriteriaTitle.
        /// </summary>
        public const string CRITERIA_ZERO_BYTES = "ZeroBytes";
        public const string CRITERIA_STATUS = "Status";
        /// <summary>
        /// Sixteen comma-separated names, some with inner spaces such as "Synthetic Full";
        /// splitting on commas keeps those spaces.
        /// </summary>
        public const string DefaultAllSupportedValues = "Archival,Full,Synthetic Full,Copy,Differential,Incremental,Manual,Other,Partial,Unknown,Severed,Duplicate,Skip,Replication Read,Replication Write,Snapshot";

        protected CheckBoxList ZeroBytesMask;

        protected void Page_Load(object sender, EventArgs e) { }

        protected void BindSetting()
        {
            // One checkbox per comma piece, with text equal to value; pieces are not trimmed.
            ZeroBytesMask.DataSource = CriteriaSchemaDefaultItems[CriteriaName].Split(new char[1] { ',' }).ToList<string>();
            ZeroBytesMask.DataBind();
        } // BindSetting
        
        public override void PopulateCriteriaItems(bool openSavedReport)
        {
            // Replaces any earlier dictionary, so only the current selection remains.
            CriteriaItems = new Dictionary<string, global::Entities.QueryCriteriaItem>();

            // The leading empty string keeps Values non-empty even when nothing is checked.
            // Checking Full and Copy gives ["", "Full", "Copy"].
            var selecteditems = new List<string>() { string.Empty};

            if (ZeroBytesMask != null && ZeroBytesMask.Items != null)
            {
                foreach (ListItem item in ZeroBytesMask.Items)
                {
                    if (item.Selected)
                    {
                        selecteditems.Add(item.Value);
                    }
                }
            }

            var newItem = new global::Entities.QueryCriteriaItem
                              {
                                  Values = new List<object>(selecteditems.ToArray()),
                                  Name = CriteriaName
                              };
            CriteriaItems.Add(CriteriaName, newItem);
        } // PopulateCriteriaItems


        /// <summary>
        /// Unchecked values are trimmed and comma-joined. With Full, Copy and Skip shown and only
        /// Copy checked, it returns "Full,Skip". It returns "" when every box is checked.
        /// </summary>
        public string GetUncheckedItemsAsCsv()
        {
            var result = new StringBuilder();
            if (ZeroBytesMask != null && ZeroBytesMask.Items != null)
            {
                var isFirst = true;
                foreach (ListItem item in ZeroBytesMask.Items)
                {
                    if (!item.Selected)
                    {
                        if (!isFirst)
                            result.Append(",");
                        isFirst = false;
                        result.Append(item.Value.Trim());
                    }
                }
            }
            return result.ToString();
        } // GetUncheckedItemsAsCsv
        
        /// <summary>
        /// Does nothing unless values exist under this control's own CriteriaName.
        /// </summary>
        public override void LoadCriteria()
        {
            if (CriteriaItems != null && CriteriaItems.Count > 0 &&
                CriteriaItems.ContainsKey(CriteriaName) &&
                CriteriaItems[CriteriaName].Values != null)
            {
                // Discards empty entries, including the placeholder that PopulateCriteriaItems
                // adds.
                var dataToBind = CriteriaItems[CriteriaName].Values.Where(item => !string.IsNullOrEmpty(item.ToString())).ToList<object>();
                if (dataToBind != null && dataToBind.Count > 0 && ZeroBytesMask != null && ZeroBytesMask.Items != null)
                {
                    dataToBind.ForEach(item =>
                                       {
                                           // Matched by display text; unknown values are ignored
                                           // and existing checks are never cleared.
                                           var listItem = ZeroBytesMask.Items.FindByText(item.ToString());
                                           if (listItem != null)
                                           {
                                               listItem.Selected = true;
                                           }
                                       });
                }
            }
        } // LoadCriteria

        public override global::Entities.QueryCriteriaItem ConvertValueFromString(string value)
        {
            var criteria = new global::Entities.QueryCriteriaItem
                                       {
                                           // Drops empty pieces, so "Full,,Copy" yields two
                                           // values. Name stays unset.
                                           Values = new List<object>(value.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries))
                                       };
            return criteria;
        } // ConvertValueFromString

        /// <summary>
        /// The list is bound before loading, because DataBind recreates the items and would discard
        /// any checks made earlier.
        /// </summary>
        public override void BindCriteria()
        {
            BindSetting();
            LoadCriteria();
        } // BindCriteria

        #region Criteria Layout Processing Methods

        /// <summary>
        /// Title-to-layout routines. A title with no entry keeps the markup's default layout.
        /// </summary>
        private readonly Dictionary<string, Func<ZeroByteControl, bool>> _configureLayout =
            new Dictionary<string, Func<ZeroByteControl, bool>>
                {
                    {CRITERIA_ZERO_BYTES, ConfigureLayoutForZeroBytesCriteria},
                    {CRITERIA_STATUS, ConfigureLayoutForStatusCriteria}
                };

        /// <summary>
        /// Layout is applied after the base pre-render, just before output.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            ConfigureLayout();
        }

        private void ConfigureLayout()
        {
            if (_configureLayout.ContainsKey(CriteriaTitle))
                _configureLayout[CriteriaTitle](this);
        }

        private static bool ConfigureLayoutForZeroBytesCriteria(ZeroByteControl controlToConfigure)
        {
            // Two checkboxes per row in an HTML table.
            controlToConfigure.ZeroBytesMask.RepeatColumns = 2;
            controlToConfigure.ZeroBytesMask.RepeatLayout = RepeatLayout.Table;
            return true;
        }
        private static bool ConfigureLayoutForStatusCriteria(ZeroByteControl controlToConfigure)
        {
            // A single column in flow layout, which renders the items without a table.
            controlToConfigure.ZeroBytesMask.RepeatColumns = 1;
            controlToConfigure.ZeroBytesMask.RepeatLayout = RepeatLayout.Flow;
            return true;
        }
        #endregion
    }
}
