/*
 * Offers the names of the ChartType enum in a drop-down as a criterion. OnInit binds the names and
 * moves the entry that matches DefaultValue to the top of the list. LoadCriteria selects a stored
 * value only if it names a ChartType member. PopulateCriteriaItems writes the current selection
 * back as a single item under CriteriaName.
 */
using System;
using System.Web.UI.WebControls;
using TormeVan.PelroRix;
using static System.MSChart;

namespace TormeVan.Controls.CriteriaControls
{
    public class ChartTypeCriteriaControl : BaseCriteriaControl
    {
        protected DropDownList CurrentChartType;

        public string DefaultValue { get; set; }
        public string SelectedValue
        {
            get
            {
                return CurrentChartType.SelectedValue ?? CurrentChartType.Items.FindByValue(DefaultValue).Value;
            }
            set
            {
                CurrentChartType.SelectedValue = value;
            }
        }
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // SetDefaultValue searches the bound items, so it has to run after
            // BindCurrentChartType.
            BindCurrentChartType();
            SetDefaultValue();
        }
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        private void BindCurrentChartType()
        {
            CurrentChartType.DataSource = Enum.GetNames(typeof(ChartType));
            CurrentChartType.DataBind();
        }
        public override void PopulateCriteriaItems(bool openSavedReport)
        {
            CriteriaItems = new System.Collections.Generic.Dictionary<string, QueryCriteriaItem>();
            CriteriaItems.Add(CriteriaName, new QueryCriteriaItem { Name = CriteriaName, Values = new System.Collections.Generic.List<object> { SelectedValue } });
        }
        private void SetDefaultValue()
        {
            // DefaultValue must already be set when OnInit runs. If it is null or matches no name,
            // the order of the list stays as bound.
            if (DefaultValue != null)
            {
                foreach (ListItem chartTypeItem in CurrentChartType.Items)
                {
                    if (chartTypeItem.Value == DefaultValue)
                    {
                        // The item moves to index 0, so the drop-down shows it first when nothing
                        // else is selected. The break right after the move stops the foreach
                        // before it reads the changed collection.
                        CurrentChartType.Items.Remove(chartTypeItem);
                        CurrentChartType.Items.Insert(0, chartTypeItem);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Enum.IsDefined with a string is case-sensitive, so a stored value that differs only in
        /// case is ignored and the current selection stays.
        /// </summary>
        public override void LoadCriteria()
        {
            // Set before the list is bound (OnInit), the value is selected once it is.
            if (CriteriaItems != null && CriteriaItems.ContainsKey(CriteriaName) && CriteriaItems[CriteriaName].Values != null
                && CriteriaItems[CriteriaName].Values.Count > 0 && Enum.IsDefined(typeof(ChartType), CriteriaItems[CriteriaName].Values[0].ToString()))
                SelectedValue = CriteriaItems[CriteriaName].Values[0].ToString();
        }
        public override void BindCriteria()
        {
            // Binding is already done in OnInit, so only the stored value is applied here.
            LoadCriteria();
        }
    }
}
