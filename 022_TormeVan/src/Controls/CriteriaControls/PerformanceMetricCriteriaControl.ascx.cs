/*
 * Lets the user pick a performance metric as a group and a name within that group. Lookup item
 * names of the form "group,name" are grouped into a dictionary that is sent as JSON in MetricData
 * for client-side script. The group names are bound to the MetricGroupName dropdown. The chosen
 * name is carried in the MetricNameSelection hidden field, and a startup script runs
 * MetricValidation when the page loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using TormeVan.CommonUI;
using TormeVan.PelroRix;
using System.Web.Script.Serialization;

namespace TormeVan.Controls.CriteriaControls
{
	public class PerformanceMetricCriteriaControl : BaseCriteriaControl
	{
		#region Support fields

		protected HiddenField MetricData;
		protected DropDownList MetricGroupName;
		protected HiddenField MetricNameSelection;
		protected DropDownList MetricName;

		protected Dictionary<string, List<string>> items;
		public Dictionary<string, List<string>> Items
		{
			get
			{
				// Built once. Each name is split at its first comma only, so "disk,Read,Bytes"
				// goes to group "disk" as name "Read,Bytes".
				if (items == null)
				{
					items = new Dictionary<string, List<string>>();
					var metrics = ClientExecutorHolder.Holder.Client.GetCriteriaLookupItems(CriteriaName, string.Empty, string.Empty, null);
					foreach (var metric in metrics)
					{
						var parts = metric.Name.Split(new char[] { ',' }, 2);
						if (!items.ContainsKey(parts[0]))
							items.Add(parts[0], new List<string>());
						items[parts[0]].Add(parts[1]);
					}
				}
				return items;
			}
			set
			{
				items = value;
			}
		}

		#endregion

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);

			// Trigger validation on form load
			ScriptManager.RegisterStartupScript(this, this.GetType(), "metricinit", "MetricValidation();", true);
		}

		protected void Page_Load(object sender, EventArgs e)
		{
		}

		#region Base implementation

		public override void PopulateCriteriaItems(bool openSavedReport)
		{
			CriteriaItems = new Dictionary<string, QueryCriteriaItem>();
			var criteria = new QueryCriteriaItem();
			criteria.Name = CriteriaName;
			var values = new List<object>();
			var group = MetricGroupName.SelectedValue;
			var name = MetricNameSelection.Value;
			// The group is stored with a "group:" prefix, for example ["group:cpu", "Usage"];
			// empty parts are left out.
			if (!string.IsNullOrEmpty(group))
				values.Add("group:" + group);
			if (!string.IsNullOrEmpty(name))
				values.Add(name);
			criteria.Values = new List<object>(values.ToArray());
			CriteriaItems[criteria.Name] = criteria;
		}

		public void LoadDirectory()
		{
			var jsSerializer = new JavaScriptSerializer();
			// The full group-to-names map goes to the client, which fills the name choices from
			// it.
			MetricData.Value = jsSerializer.Serialize(Items);

			MetricGroupName.DataSource = Items;
			MetricGroupName.DataValueField = "Key";
			MetricGroupName.DataTextField = "Key";
			MetricGroupName.DataBind();
		}

		public override void LoadCriteria()
		{
			LoadDirectory();

			// These are used when neither the stored values nor the schema default supply a part.
			var group = "cpu";
			var name = "Usage";

			// Stored values are used only when there are exactly two; any other count falls back
			// to the schema default "group,name".
			if (CriteriaItems != null && CriteriaItems.Count > 0 && CriteriaItems.ContainsKey(CriteriaName) && CriteriaItems[CriteriaName].Values != null && CriteriaItems[CriteriaName].Values.Count == 2)
			{
				group = (string)CriteriaItems[CriteriaName].Values[0];
				name = (string)CriteriaItems[CriteriaName].Values[1];
			}
			else
			{
				var parts = CriteriaSchemaDefaultItems[CriteriaName].Split(new char[] { ',' }, 2);

				if (parts.Length > 0)
					group = parts[0];

				if (parts.Length > 1)
					name = parts[1];
			}

			// Removes the prefix added by PopulateCriteriaItems so the group matches a dropdown
			// value.
			group = group.Replace("group:", "");
			MetricGroupName.SelectedValue = group;
			MetricNameSelection.Value = name;
		}

		public override void BindCriteria()
		{
			LoadCriteria();
		}

		#endregion
	}
}
