using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using TormeVan.PelroRix;

namespace TormeVan.Controls.CriteriaControls
{
    public class ButterflyControl : BaseCriteriaControl
    {
        protected ListBox sourceList;
        protected ListBox destList;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        public override void PopulateCriteriaItems(bool openSavedReport)
        {
            CriteriaItems = new Dictionary<string, QueryCriteriaItem>();
            var criteriaItem = new QueryCriteriaItem();
            List<string> watchlist = new List<string>();
            foreach (ListItem item in destList.Items)
            {
                if (item.Selected)
                {
                    watchlist.Add(item.Value);
                }
            }
            criteriaItem.Values = new List<object>(watchlist.ToArray());
            criteriaItem.Name = CriteriaName;
            CriteriaItems.Add(CriteriaName, criteriaItem);
        }

        /// <summary>
        /// Load watchlist directory
        /// </summary>
        public void LoadDirectory()
        {

        }

        /// <summary>
        /// Load criteria
        /// </summary>
        public override void LoadCriteria()
        {
            if (CriteriaItems != null && CriteriaItems.Count > 0
                && CriteriaItems.ContainsKey(CriteriaName)
                && CriteriaItems[CriteriaName].Values != null)
            {
                CriteriaItems[CriteriaName].Values.ToList().ForEach(item =>
                {
                    destList.Items.Add(new ListItem(item.ToString(), item.ToString()));
                });

            }
        }

        public override QueryCriteriaItem ConvertValueFromString(string value)
        {
            QueryCriteriaItem queryCriteria = new QueryCriteriaItem();
            queryCriteria.Values = new List<object>(value.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries));
            return queryCriteria;
        }

        public override void BindCriteria()
        {
            LoadDirectory();
            LoadCriteria();
        }
    }
}
