/*
 * Round-trips one criteria value through the hidden field CriteriaControlValue.
 * PopulateCriteriaItems saves the field's value as the only value of a new item under
 * CriteriaName. LoadCriteria, which BindCriteria also runs, writes back the first saved value
 * whose text is not empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using TormeVan.PelroRix;

namespace TormeVan.Controls.CriteriaControls
{
    public partial class HiddenCriteriaControl : BaseCriteriaControl
    {
        public override void PopulateCriteriaItems(bool openSavedReport)
        {
            CriteriaItems = new Dictionary<string, QueryCriteriaItem>();
            QueryCriteriaItem item = new QueryCriteriaItem();
            item.Values = new List<object> { CriteriaControlValue.Value };
            item.Name = CriteriaName;
            CriteriaItems.Add(CriteriaName, item);
        }

        public override void LoadCriteria()
        {
            if (CriteriaItems != null && CriteriaItems.Count > 0 && CriteriaItems.ContainsKey(CriteriaName) && CriteriaItems[CriteriaName].Values != null)
            {
                // When every value is empty, the field keeps its current value.
                object item = CriteriaItems[CriteriaName].Values.ToList<object>().Find(x => !string.IsNullOrEmpty(x.ToString()));
                if (item != null)
                {
                    CriteriaControlValue.Value = item.ToString();
                }
            }
        }

        public override void BindCriteria()
        {
            LoadCriteria();
        }
    }
}
