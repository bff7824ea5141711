/*
 * A plain text-box criterion. PopulateCriteriaItems stores the typed text as the single value,
 * except for two criterion names where cached license figures from ModuleLicenseUtil replace
 * whatever was typed. LoadCriteria writes stored values back into the box.
 */
namespace TormeVan.Controls.CriteriaControls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    using TormeVan.Common;
    using TormeVan.CommonUI;
    /// <summary>
    /// The Name Filter control renders a text box where the user
    /// can specify a text criteria.
    /// </summary>
    public class TextCriteriaControl : BaseCriteriaControl
    {
        protected HtmlGenericControl CriteriaControlTitle;
        protected TextBox CriteriaControlValue;

        protected void Page_Load(object sender, EventArgs e) { }

        public override void PopulateCriteriaItems(bool openSavedReport)
        {
            // Create a new Criteria Items container
            CriteriaItems = new Dictionary<string, global::Entities.QueryCriteriaItem>();

            // Create the new entry
            var item = new global::Entities.QueryCriteriaItem();
            object value = CriteriaControlValue.Text;
            // An exact, case-sensitive name match. For these two names the stored value is the
            // cached object rather than the box text.
            if (CriteriaName == "LicensedUnits")
            {
                value = ModuleLicenseUtil.CachedUnits;
            }
            else if (CriteriaName == "LicensedStorageTB")
            {
                value = ModuleLicenseUtil.CachedStorageTB;
            }
            item.Values = new List<object>{ value};
            item.Name = CriteriaName;

            // Add the criteria item
            CriteriaItems.Add(CriteriaName, item);
        } // PopulateCriteriaItems


        public override void LoadCriteria()
        {
            if (CriteriaItems != null && CriteriaItems.Count > 0
                && CriteriaItems.ContainsKey(CriteriaName) && CriteriaItems[CriteriaName].Values != null)
            {

                // Each value overwrites the text in turn, so with several values only the last is
                // shown.
                CriteriaItems[CriteriaName].Values.ToList<object>()
                    .ForEach(item =>
                             {
                                 CriteriaControlValue.Text = item.ToString();
                             });
            }
        } // LoadCriteria

        /// <summary>
        /// Binding only restores saved text; there is nothing to data-bind.
        /// </summary>
        public override void BindCriteria()
        {
            LoadCriteria();
        } // BindCriteria
    }
}
