/*
 * Shows lookup items as a checkbox list and stores the checked values under the criterion name.
 * BindCriteria first binds the list from the service, with Id as the value and Name as the text,
 * and then LoadCriteria applies the stored values. This order matters because each value is found
 * by the list item's value. PopulateCriteriaItems reads the checked items back into a single item
 * with that name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using TormeVan.PelroRix;
using TormeVan.CommonUI;

namespace TormeVan.Controls.CriteriaControls
{
	public class MultiCheckboxCriteriaControl : BaseCriteriaControl
	{
		protected CheckBoxList checkBoxList;

		protected void Page_Load(object sender, EventArgs e)
		{

		}

		#region Base Implementation

		public override void PopulateCriteriaItems(bool openSavedReport)
		{
			CriteriaItems = new Dictionary<String, QueryCriteriaItem>();

			// Holds the checked item values; if the list is missing it stays empty and an item
			// with no values is still stored.
			List<string> activeSites = new List<string>();
			if (this.checkBoxList != null)
				if (this.checkBoxList.Items != null)
				{
					// Collect the values of the selected items.
					foreach (ListItem item in this.checkBoxList.Items)
						if (item.Selected)
							activeSites.Add(item.Value);
				}

			QueryCriteriaItem qci = new QueryCriteriaItem() { Values = new List<object>(activeSites.ToArray()), Name = this.CriteriaName };
			this.CriteriaItems.Add(this.CriteriaName, qci);
		}

		public override void LoadCriteria()
		{
			if ((CriteriaItems != null) && (CriteriaItems.Count > 0) && ((CriteriaItems.ContainsKey(CriteriaName) && CriteriaItems[CriteriaName].Values != null)))
			{
				// Empty-string values are skipped before matching.
				List<object> sites = CriteriaItems[CriteriaName].Values.Where(item => !string.IsNullOrEmpty(item.ToString())).ToList();

				if (sites != null && sites.Count > 0)
					if (this.checkBoxList != null)
						if (this.checkBoxList.Items != null)
							sites.ForEach(
								item =>
								{
									String val = item.ToString();
									bool isSelection = true;
									//Handling negation
									if (val.StartsWith("~"))
									{
										isSelection = false;
										val = val.Substring("~".Length);
									}

									ListItem li = this.checkBoxList.Items.FindByValue(val);
									// Values that are not in the list are ignored.
									if (li != null)
										if (isSelection)
											li.Selected = true;
										else
											this.checkBoxList.Items.Remove(li);
								});
			}
		}

		protected void BindSetting()
		{
			var lookups = ClientExecutorHolder.Holder.Client.GetCriteriaLookupItems(this.CriteriaName, string.Empty, string.Empty, null);

			this.checkBoxList.DataSource = lookups;
			this.checkBoxList.DataValueField = "Id";
			this.checkBoxList.DataTextField = "Name";
			this.checkBoxList.DataBind();
		}

		public override QueryCriteriaItem ConvertValueFromString(string value)
		{
			QueryCriteriaItem qryCriteriaItem = new QueryCriteriaItem();
			// Splits on commas and drops empty parts, so "1,,3" becomes ["1","3"].
			qryCriteriaItem.Values = new List<object>(value.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries));
			return qryCriteriaItem;
		}

		public override void BindCriteria()
		{
			BindSetting();
			LoadCriteria();
		}

		#endregion
	}
}
