/*
 * Shows lookup items as a radio button list and stores the selected Id as an integer. BindCriteria
 * rebinds the list, which preselects the first item, and then LoadCriteria applies any stored
 * selection on top of it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using TormeVan.PelroRix;
using TormeVan.CommonUI;

namespace TormeVan.Controls.CriteriaControls
{
	public class RadioButtonSelectorCriteriaControl : BaseCriteriaControl
	{
		protected HtmlGenericControl CriteriaTitleContainer;
		protected RadioButtonList CriteriaControlValue;

		protected void Page_Load(object sender, EventArgs e)
		{

		}

		public void LoadDirectory()
		{
			// Clears the existing items and selection so rebinding does not keep stale entries.
			CriteriaControlValue.Items.Clear();
			CriteriaControlValue.SelectedValue = null;
			var lookups = ClientExecutorHolder.Holder.Client.GetCriteriaLookupItems(this.CriteriaName, string.Empty, string.Empty, null);

			CriteriaControlValue.DataSource = lookups;
			CriteriaControlValue.DataValueField = "Id";
			CriteriaControlValue.DataTextField = "Name";
			CriteriaControlValue.DataBind();

			if (CriteriaControlValue.Items.Count > 0)
				CriteriaControlValue.SelectedIndex = 0;
		}

		#region Base Implementation

		public override void LoadCriteria()
		{
			if ((CriteriaItems != null) && (CriteriaItems.Count > 0) && ((CriteriaItems.ContainsKey(CriteriaName) && CriteriaItems[CriteriaName].Values != null)))
			{
				var values = CriteriaItems[CriteriaName].Values.ToList();
				// Each stored value is set in turn, so with several values the last one stays
				// selected.
				values.ForEach(item =>
				{
					CriteriaControlValue.SelectedValue = item.ToString();
				});
			}
		}

		public override void PopulateCriteriaItems(bool openSavedReport)
		{
			CriteriaItems = new Dictionary<String, QueryCriteriaItem>();
			QueryCriteriaItem qryCriteriaItem = new QueryCriteriaItem();

			// The selected value is parsed as int because the list values come from the lookup
			// Ids.
			qryCriteriaItem.Values = new List<object> { int.Parse(CriteriaControlValue.SelectedValue) };
			qryCriteriaItem.Name = CriteriaName;
			CriteriaItems.Add(CriteriaName, qryCriteriaItem);
		}

		public override void BindCriteria()
		{
			LoadDirectory();
			LoadCriteria();
		}

		#endregion
	}
}
