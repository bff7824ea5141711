/*
 * Lets the user pick up to four nested grouping columns for a report and stores them as one
 * ordered list of criteria values. LoadDirectory fills the four drop-downs from the report's
 * shared metadata columns and the ZoneTypes lookup. LoadCriteria calls it first so that the
 * selected values it assigns exist in the lists, and BindCriteria runs LoadCriteria.
 * PopulateCriteriaItems reads the selections back and stops at the first level left at "None".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using System.Xml.XPath;
using TormeVan.PelroRix;
using TormeVan.CommonUI;

namespace TormeVan.Controls.CriteriaControls
{

    /// <summary>
    /// One entry bound to the drop-downs: id becomes the item value and caption the shown text.
    /// </summary>
    class GroupItem
    {
        public string id { get; set; }
        public string caption { get; set; }
    }

    public partial class GroupByCriteriaControl : BaseCriteriaControl
    {
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Registers a startup call to GroupByValidation on each render, under the key
            // "groupinit".
            ScriptManager.RegisterStartupScript(this, this.GetType(), "groupinit", "GroupByValidation();", true);
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
        }

        public override void PopulateCriteriaItems(bool openSavedReport)
        {
            CriteriaItems = new Dictionary<string, QueryCriteriaItem>();
            QueryCriteriaItem queryCriteriaItem = new QueryCriteriaItem
            {
                Name = CriteriaName
            };

            List<object> valuesList = new List<object>();

            // An empty selection counts as "None".
            string lev1 = !string.IsNullOrEmpty(GroupByLevel1.SelectedValue) ? GroupByLevel1.SelectedValue : "None";
            string lev2 = !string.IsNullOrEmpty(GroupByLevel2.SelectedValue) ? GroupByLevel2.SelectedValue : "None";
            string lev3 = !string.IsNullOrEmpty(GroupByLevel3.SelectedValue) ? GroupByLevel3.SelectedValue : "None";
            string lev4 = !string.IsNullOrEmpty(GroupByLevel4.SelectedValue) ? GroupByLevel4.SelectedValue : "None";

            // Levels are taken in order and stop at the first "None". For example, A, None, C
            // saves only A, so a choice below an empty level is dropped.
            if (lev1 != "None")
            {
                valuesList.Add(lev1);

                if (lev2 != "None")
                {
                    valuesList.Add(lev2);

                    if (lev3 != "None")
                    {
                        valuesList.Add(lev3);

                        if (lev4 != "None")
                        {
                            valuesList.Add(lev4);
                        }
                    }
                }
            }

            queryCriteriaItem.Values = new List<object>(valuesList.ToArray());
            // Assigning by name replaces any item already under that name instead of adding a
            // second one.
            CriteriaItems[queryCriteriaItem.Name] = queryCriteriaItem;
        }

        public void LoadDirectory()
        {
            Guid reportGuid = new Guid(MetadataAttributes["ReportGuid"].DefaultValue);
            bool noGroup = false;

            // Ungrouped output is allowed only when the AllowUngrouped metadata default is "true",
            // in any letter case.
            if (MetadataAttributes.ContainsKey("AllowUngrouped"))
                noGroup = (MetadataAttributes["AllowUngrouped"].DefaultValue ?? "").ToLowerInvariant() == "true";

            Report report = ClientExecutorHolder.Holder.Client.GetReportByGUID(reportGuid, false);
            XElement ri = XElement.Parse(report.ReportInterfaceMetadataXml);
            XElement si = XElement.Parse(report.SharedMetadataXml);

            List<GroupItem> g = new List<GroupItem>();

            IEnumerable<XElement> editablecolumns = si.XPathSelectElements("AdditionalSettings/ColumnsSettings/Column");

            // Columns with group="false" or hidden="true" are skipped, and the label falls back to
            // the name when it is absent or empty.
            foreach (XElement c in editablecolumns)
            {
                XAttribute attrGrp = c.Attribute(XName.Get("group"));
                if (attrGrp != null && attrGrp.Value.ToLowerInvariant() == "false")
                    continue;

                XAttribute attrHidden = c.Attribute(XName.Get("hidden"));
                if (attrHidden != null && attrHidden.Value.ToLowerInvariant() == "true")
                    continue;

                XAttribute attrName = c.Attribute(XName.Get("name"));
                XAttribute attrLabel = c.Attribute(XName.Get("label"));

                if (attrLabel == null || string.IsNullOrEmpty(attrLabel.Value))
                    attrLabel = attrName;

                g.Add(new GroupItem() { id = attrName.Value, caption = attrLabel.Value });
            }

            // Zone type names are appended after the columns and used as both value and caption.
            LookupItem[] lookups = ClientExecutorHolder.Holder.Client.GetCriteriaLookupItems("ZoneTypes", string.Empty, string.Empty, null);
            foreach (LookupItem i in lookups)
            {
                g.Add(new GroupItem() { id = i.Name, caption = i.Name });
            }

            // With ungrouped allowed, "None" goes first in the shared list before level 1 binds,
            // so every level offers it. Otherwise it is inserted after level 1 binds; DataBind
            // copies the items at that moment, so level 1 offers no "None" while levels 2 to 4 do.
            if (noGroup)
                g.Insert(0, new GroupItem() { caption = "None", id = "None" });

            GroupByLevel1.DataSource = g;
            GroupByLevel1.DataValueField = "id";
            GroupByLevel1.DataTextField = "caption";
            GroupByLevel1.DataBind();

            if (!noGroup)
                g.Insert(0, new GroupItem() { caption = "None", id = "None" });

            GroupByLevel2.DataSource = g;
            GroupByLevel2.DataValueField = "id";
            GroupByLevel2.DataTextField = "caption";
            GroupByLevel2.DataBind();

            GroupByLevel3.DataSource = g;
            GroupByLevel3.DataValueField = "id";
            GroupByLevel3.DataTextField = "caption";
            GroupByLevel3.DataBind();

            GroupByLevel4.DataSource = g;
            GroupByLevel4.DataValueField = "id";
            GroupByLevel4.DataTextField = "caption";
            GroupByLevel4.DataBind();
        }

        public override void LoadCriteria()
        {
            LoadDirectory();

            object[] values = new string[] { };

            // The schema default is a comma-separated list, such as "Zone,Line".
            string[] defaults = CriteriaSchemaDefaultItems[CriteriaName].Split(new char[] { ',' });

            values = defaults;

            if (CriteriaItems != null && CriteriaItems.Count > 0 && CriteriaItems.ContainsKey(CriteriaName) && CriteriaItems[CriteriaName].Values != null)
            {
                // Saved values replace the defaults unless they are a single value equal to the
                // whole default string. In that case the split defaults are used, so a saved
                // ["Zone,Line"] still selects Zone and then Line.
                if (CriteriaItems[CriteriaName].Values.Count != 1 || CriteriaItems[CriteriaName].Values[0].ToString() != CriteriaSchemaDefaultItems[CriteriaName])
                {
                    values = CriteriaItems[CriteriaName].Values.ToArray();
                }
            }

            // Each level beyond the number of values selects "None".
            string lev1 = values.Length > 0 ? values[0].ToString() : "None";
            string lev2 = values.Length > 1 ? values[1].ToString() : "None";
            string lev3 = values.Length > 2 ? values[2].ToString() : "None";
            string lev4 = values.Length > 3 ? values[3].ToString() : "None";

            GroupByLevel1.SelectedValue = lev1;
            GroupByLevel2.SelectedValue = lev2;
            GroupByLevel3.SelectedValue = lev3;
            GroupByLevel4.SelectedValue = lev4;
        }


        public override void BindCriteria()
        {
            LoadCriteria();
        }
    }
}
