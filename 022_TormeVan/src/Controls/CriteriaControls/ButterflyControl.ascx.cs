/*
 * Shows a criterion as two lists. LoadDirectory fills both lists with the names of the criterion's
 * lookup items and selects, in the right-hand list, the names already stored in CriteriaItems.
 * LoadCriteria then adds each stored value to that list as a further entry. PopulateCriteriaItems
 * reads the selected right-hand entries back into one item under CriteriaName. BindCriteria runs
 * these steps in that order, so CriteriaItems must be set before binding for earlier choices to
 * show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using TormeVan.PelroRix;
using TormeVan.CommonUI;

namespace TormeVan.Controls.CriteriaControls
{
    public class ButterflyControl : BaseCriteriaControl
    {
        protected ListBox sourceList;
        protected ListBox destList;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Replaces CriteriaItems with a new dictionary holding one item, and the openSavedReport
        /// flag is not read. Values are the Value strings of the selected destList entries in list
        /// order, so entries A (selected), B and C (selected) give ["A", "C"], and no selection
        /// gives an empty list.
        /// </summary>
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
            // The directory (the criterion's lookup items, by name) on the left; the watchlist on the right holds every item
            // too, those watched selected, so that one moved to it (selected there, Scripts/CriteriaControls.js) is one the
            // post selects.
            var watched = CriteriaItems != null && CriteriaItems.ContainsKey(CriteriaName) && CriteriaItems[CriteriaName].Values != null
                ? CriteriaItems[CriteriaName].Values.Select(v => v.ToString()).ToList() : new List<string>();
            // Both lists are cleared first so that binding again does not add the names a second
            // time.
            sourceList.Items.Clear();
            destList.Items.Clear();
            // Distinct keeps one entry per lookup name, even if the lookup returns that name for
            // several items.
            foreach (string name in ClientExecutorHolder.Holder.Client.GetCriteriaLookupItems(CriteriaName, string.Empty, string.Empty, null).Select(i => i.Name).Distinct())
            {
                sourceList.Items.Add(new ListItem(name, name));
                // A name is selected only when it exactly matches the ToString of a stored value,
                // with case counting.
                destList.Items.Add(new ListItem(name, name) { Selected = watched.Contains(name) });
            }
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
                // Each stored value becomes a new, unselected entry after the ones LoadDirectory
                // added.
                CriteriaItems[CriteriaName].Values.ToList().ForEach(item =>
                {
                    destList.Items.Add(new ListItem(item.ToString(), item.ToString()));
                });

            }
        }

        /// <summary>
        /// Splits on commas and drops empty pieces, so "a,,b" gives ["a", "b"]. Pieces are not
        /// trimmed ("a, b" keeps " b") and stay strings, whereas the base version turns a single
        /// number into an int. A null value throws.
        /// </summary>
        public override QueryCriteriaItem ConvertValueFromString(string value)
        {
            QueryCriteriaItem queryCriteria = new QueryCriteriaItem();
            queryCriteria.Values = new List<object>(value.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries));
            return queryCriteria;
        }

        /// <summary>
        /// LoadDirectory clears destList, so running it after LoadCriteria would wipe the entries
        /// LoadCriteria adds.
        /// </summary>
        public override void BindCriteria()
        {
            LoadDirectory();
            LoadCriteria();
        }
    }
}
