/*
 * A checkbox-list criterion for report action types. BindCriteria first fills the list from this
 * criterion's comma-separated default string, then checks the boxes that match saved values.
 * PopulateCriteriaItems goes the other way: it turns the checked boxes into one QueryCriteriaItem
 * keyed by CriteriaName. ConvertValueFromString parses a saved CSV into values, and
 * GetUncheckedItemsAsCsv returns the complement of the selection. At pre-render, CriteriaTitle
 * picks the list layout.
 */
namespace TormeVan.Controls.CriteriaControls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Action Type criteria control
    /// </summary>
    public class ReportActionTypeControl : BaseCriteriaControl
    {
        public const string CRITERIA_ACTION_TYPE = "ActionType";
        /// <summary>
        /// Six names in the same comma-separated, unspaced form that BindSetting splits.
        /// </summary>
        public const string DefaultAllSupportedValues = "AlertCalculation,ScheduledExport,ScheduledEmail,ManualExport,ManualEmail,ManualRun";

        protected CheckBoxList ActionTypeMask;

        protected void Page_Load(object sender, EventArgs e) { }

        protected void BindSetting()
        {
            // Each comma piece becomes one checkbox whose text and value are the same string;
            // pieces are not trimmed, so "A, B" gives a box " B".
            ActionTypeMask.DataSource = CriteriaSchemaDefaultItems[CriteriaName].Split(new char[1] { ',' }).ToList<string>();
            ActionTypeMask.DataBind();
        } // BindSetting
        
        public override void PopulateCriteriaItems(bool openSavedReport)
        {
            // Replaces any earlier dictionary, so only this criterion's current selection is held.
            CriteriaItems = new Dictionary<string, global::Entities.QueryCriteriaItem>();

            // Starting with an empty string means Values is never empty, even when nothing is
            // checked. Checking only ManualRun gives ["", "ManualRun"]; LoadCriteria skips the
            // empty entry when reading it back.
            var selecteditems = new List<string>() { string.Empty};

            if (ActionTypeMask != null && ActionTypeMask.Items != null)
            {
                foreach (ListItem item in ActionTypeMask.Items)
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
        /// Joins the trimmed values of unchecked boxes with commas and no leading separator. With
        /// boxes A, B, C and only B checked, it returns "A,C". It returns "" when every box is
        /// checked or the list is missing.
        /// </summary>
        public string GetUncheckedItemsAsCsv()
        {
            var result = new StringBuilder();
            if (ActionTypeMask != null && ActionTypeMask.Items != null)
            {
                var isFirst = true;
                foreach (ListItem item in ActionTypeMask.Items)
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
        
        public override void LoadCriteria()
        {
            // Quietly does nothing unless a value list exists for this criterion's own name.
            if (CriteriaItems != null && CriteriaItems.Count > 0 &&
                CriteriaItems.ContainsKey(CriteriaName) &&
                CriteriaItems[CriteriaName].Values != null)
            {
                // Filters out empty entries such as the leading "" that PopulateCriteriaItems
                // adds.
                var dataToBind = CriteriaItems[CriteriaName].Values.Where(item => !string.IsNullOrEmpty(item.ToString())).ToList<object>();
                if (dataToBind != null && dataToBind.Count > 0 && ActionTypeMask != null && ActionTypeMask.Items != null)
                {
                    dataToBind.ForEach(item =>
                                       {
                                           // Saved values are matched by item text, and unknown
                                           // values are ignored. Boxes that are already checked
                                           // are never cleared, so this only adds to the
                                           // selection.
                                           var listItem = ActionTypeMask.Items.FindByText(item.ToString());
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
                                           // Empty pieces are dropped, so "A,,B" gives ["A","B"].
                                           // Name is left unset.
                                           Values = new List<object>(value.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries))
                                       };
            return criteria;
        } // ConvertValueFromString

        /// <summary>
        /// The order matters: DataBind rebuilds the items, so running LoadCriteria first would have
        /// its checks wiped out.
        /// </summary>
        public override void BindCriteria()
        {
            BindSetting();
            LoadCriteria();
        } // BindCriteria

        #region Criteria Layout Processing Methods

        /// <summary>
        /// Maps a CriteriaTitle to its layout routine. Titles not in the map keep the markup's
        /// default layout.
        /// </summary>
        private readonly Dictionary<string, Func<ReportActionTypeControl, bool>> _configureLayout =
            new Dictionary<string, Func<ReportActionTypeControl, bool>>
                {
                    {CRITERIA_ACTION_TYPE, ConfigureLayoutForActionTypeCriteria}
                };

        /// <summary>
        /// Runs after the base pre-render so the layout is set just before output.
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

        private static bool ConfigureLayoutForActionTypeCriteria(ReportActionTypeControl controlToConfigure)
        {
            // Shows one checkbox per row in an HTML table.
            controlToConfigure.ActionTypeMask.RepeatColumns = 1;
            controlToConfigure.ActionTypeMask.RepeatLayout = RepeatLayout.Table;
            return true;
        }
        
        #endregion
    }
}
