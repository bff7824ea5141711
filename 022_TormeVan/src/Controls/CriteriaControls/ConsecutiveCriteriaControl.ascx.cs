/*
 * Binds a drop-down of counts to a criterion under the fixed key "ConsecutiveCount", whatever
 * CriteriaName is. PopulateCriteriaItems stores the selected value as an Int32, and LoadCriteria
 * selects the stored value again.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using TormeVan.PelroRix;


namespace TormeVan.Controls.CriteriaControls
{
    public class ConsecutiveCriteriaControl : BaseCriteriaControl
    {
        protected DropDownList ConsecutiveCount;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        public override void BindCriteria()
        {
            LoadCriteria();
        }

        public override void PopulateCriteriaItems(bool openSavedReport)
        {
            CriteriaItems = new Dictionary<string, QueryCriteriaItem>();
            QueryCriteriaItem criteriaItem = new QueryCriteriaItem();
            // Int32.Parse throws if the selected value is not a whole number, for example when the
            // list is empty and SelectedValue is "".
            criteriaItem.Values = new List<object> { Int32.Parse(ConsecutiveCount.SelectedValue) };
            criteriaItem.Name = "ConsecutiveCount";
            CriteriaItems.Add("ConsecutiveCount", criteriaItem);
        }

        public override void LoadCriteria()
        {
            if (CriteriaItems != null && CriteriaItems.Count > 0
                && CriteriaItems.ContainsKey("ConsecutiveCount")
                && CriteriaItems["ConsecutiveCount"].Values != null
                && CriteriaItems["ConsecutiveCount"].Values.Count > 0
                && CriteriaItems["ConsecutiveCount"].Values[0] != null)
            {
                var selectedValue = CriteriaItems["ConsecutiveCount"].Values[0].ToString();
                if (!String.IsNullOrEmpty(selectedValue))
                {
                    // When no item has the stored value, FindByValue gives null, IndexOf gives -1,
                    // and setting SelectedIndex to -1 clears the selection.
                    ConsecutiveCount.SelectedIndex = ConsecutiveCount.Items.IndexOf(ConsecutiveCount.Items.FindByValue(selectedValue));
                }
            }
        }
    }
}
