/*
 * Maps one checkbox to a criterion that holds a boolean. PopulateCriteriaItems stores
 * chbox.Checked under CriteriaName, and LoadCriteria sets the box from the stored values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using TormeVan.PelroRix;

namespace TormeVan.Controls.CriteriaControls
{
    public class CheckboxCriteriaControl : BaseCriteriaControl
    {
        protected CheckBox chbox;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        public override void PopulateCriteriaItems(bool openSavedReport)
        {
            CriteriaItems = new Dictionary<string, QueryCriteriaItem>();
            var criteriaItem = new QueryCriteriaItem();
            criteriaItem.Values = new List<object> { chbox.Checked };
            criteriaItem.Name = CriteriaName;
            CriteriaItems.Add(CriteriaName, criteriaItem);
        }

        public override void LoadCriteria()
        {
            if (CriteriaItems != null && CriteriaItems.Count > 0
                && CriteriaItems.ContainsKey(CriteriaName)
                && CriteriaItems[CriteriaName].Values != null)
            {
                CriteriaItems[CriteriaName].Values.ToList().ForEach(item =>
                {
                    // Each stored value sets the box in turn, so the last one decides. An empty
                    // string unchecks the box. Boolean.Parse accepts "True" or "false" in any case
                    // and throws on other text such as "1".
                    chbox.Checked = !String.IsNullOrEmpty(item.ToString()) ? Boolean.Parse(item.ToString()) : false;
                });

            }
        }

        public override void BindCriteria()
        {
            LoadCriteria();
        }
    }
}
