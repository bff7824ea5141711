/*
 * Lets the user pick zones to assign to the user whose id is the first "user_id" wizard parameter,
 * using a filterable zone tree and a list of chosen zones. Zone state lives in an
 * IZonesAssignmentDataContainer that the wizard holds under StorageName, so it lasts across
 * postbacks. Each change (filter, select all, clear, checkbox click) updates the container and
 * then calls BindZonesTree, which marks Intermediate zones as disabled, binds the tree and checks
 * the assigned nodes. On pre-render of the active step, edits from the selected-zones list are
 * saved into the container before the header, labels and list are rebuilt from it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AppServer.DataContracts;
using TormeVan.Base;
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using Common;
using Zone = AppServer.DataContracts.Zone;
using ZoneType = AppServer.DataContracts.ZoneType;

namespace TormeVan.Controls.Wizards.Obladex
{
    public partial class AssignZonesToObladexUsersControl : SelrifenBaseWizardStepPageControl
    {
        #region Fields (2) 

        /// <summary>
        /// Serves both as the suffix of the storage key and as the property name handed to the
        /// selected-zones list.
        /// </summary>
        protected const string PropertyName = "Zones";
        private IZonesAssignmentDataContainer _dataContainer;

        #endregion Fields 

        #region Properties (2) 

        private string StorageName
        {
            // For example, a viewName of "Users" gives the key "Users_Zones".
            get { return string.Format("{0}_{1}", WizardReference.viewName, PropertyName); }
        }

        public IZonesAssignmentDataContainer DataContainer
        {
            get
            {
                // Looks first in the field, then in the wizard's store, and only then creates a
                // container and stores it, so later requests reuse the instance the wizard holds.
                if (_dataContainer == null)
                {
                    _dataContainer = WizardReference.GetDataFromDataContainer(StorageName) as IZonesAssignmentDataContainer;

                    if(_dataContainer == null)
                    {
                        _dataContainer = CreateZonesAssignmentDataContainer();
                        WizardReference.SetDataToDataContainer(StorageName, _dataContainer);
                    }
                }
                return _dataContainer;
            }
        }

        #endregion Properties 

        #region Structs (1) 

        struct ZoneNode
        {
            public int zoneID;
            public int zoneLevel;

            public ZoneNode(int id, int level)
            {
                zoneID = id;
                zoneLevel = level;
            }
        }

        #endregion Structs 

        #region Event Handlers (8) 

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Wired in OnInit so the handlers exist before the tree raises its postback events.
            ZonesTreeView.TreeNodeCheckChanged += ZonesTreeView_TreeNodeCheckChanged;
            ZonesTreeView.TreeNodeDataBound += ZonesTreeView_TreeNodeDataBound;

            // The cast needs the wizard to be a WizardFX; otherwise it throws
            // InvalidCastException.
            SelectedZonesControl.WizardReference = WizardReference;
            ((WizardFX)WizardReference).RunActionAfterSaving += DataContainer.OnRunActionAfterSaving;
        }

        protected override void OnStepActivated()
        {
            // Only the first activation binds the zone types and runs the first filter; later
            // activations keep the tree as the user left it.
            if (IsFirstActivation)
            {
                var types = new List<ZoneType>(DataContainer.ZoneTypes.Values);
                ZoneTypes.DataSource = types;
                ZoneTypes.DataBind();

                // Reuses the filter handler with null arguments; it parses
                // ZoneTypes.SelectedValue, so the dropdown must already be bound.
                FilterButton_Click(null, null);
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Inactive steps hide the list and skip saving and rendering.
            SelectedZonesControl.Visible = IsActive;
            if (!IsActive)
            {
                return;
            }

            // Pulls edits from the selected-zones list first, so the header and list below reflect
            // them.
            DataContainer.SaveChanges(SelectedZonesControl);

            SetHeader();
            SetLabels();
            SetCheckboxStyles();
            RefreshSelectedZonesTable();

            // Passes the tree's client id so the script can attach postback handlers to its
            // checkboxes.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "attachHandlers", string.Format("Role_ZoneAttachPostbackHandlerToCheckboxes('{0}')", ZonesTreeView.ClientID), true);
        }

        protected void FilterButton_Click(object sender, System.EventArgs e)
        {
            // int.Parse throws if the selected zone type value is not an integer.
            DataContainer.FilterZone(FilterTextBox.Text, (int.Parse(ZoneTypes.SelectedValue)));
            BindZonesTree();
        }
        
        protected void SelectAll_CheckedChanged(object sender, System.EventArgs e)
        {
            // Selects or clears every zone key, following the checkbox.
            DataContainer.SelectZones(DataContainer.Zones.Keys.ToList(), SelectAll.Checked);
            BindZonesTree();
        }

        protected void ClearButton_Click(object sender, System.EventArgs e)
        {
            SelectAll.Checked = false;
            // ToList takes a snapshot of the assigned ids before SelectZones changes
            // AssignedZones.
            DataContainer.SelectZones(DataContainer.AssignedZones.Select(z => z.Id).ToList(), false);
            BindZonesTree();
        }

        protected void ZonesTreeView_TreeNodeCheckChanged(object sender, TreeNodeEventArgs e)
        {
            // The tree is rebound only when the container reports that the check change took
            // effect.
            if (DataContainer.TreeNodeCheckChanged(e))
            {
                BindZonesTree();
            }
        }

        protected void ZonesTreeView_TreeNodeDataBound(object sender, TreeNodeEventArgs e)
        {
            Zone zone = (e.Node.DataItem as Zone);
            if (zone != null)
            {
                // Nodes whose DataItem is not a Zone keep their current check state.
                e.Node.Checked = DataContainer.AssignedZones.Any(z => z.Id == zone.ID);
            }
        }

        #endregion Event Handlers 

        #region Methods (8) 

        private IZonesAssignmentDataContainer CreateZonesAssignmentDataContainer()
        {
            // Index 0 throws if the parameters hold no "user_id".
            return new ZonesAssignmentToObladexUserDataContainer(GetIdsFromParameters("user_id")[0]);
        }

        private void SetCheckboxStyles()
        {
            // Hokey but we really want the grey color, not blue.
            string script = string.Format("$('.{0}').parent().parent().addClass('{0}');", "GrayCheckbox");
            ScriptManager.RegisterStartupScript(this, this.GetType(), "SetCheckboxStyles", script, true);
        }

        private void SetHeader()
        {
            SelectAll.Visible = DataContainer.EnableAllSelected;

            // The header is HTML-encoded once and used both as the title attribute and as the div
            // text.
            var header = HttpUtility.HtmlEncode(string.Format(Resources.Texts.Wizard_AssignZoneToUser_Header, DataContainer.AssignedTo));
            ((WizardFX)WizardReference).SetHeader(string.Format("<div class='headerText' title='{0}'>{0}</div>", header));
        }

        private void SetLabels()
        {
            DescriptionLabel.Text = HttpUtility.HtmlEncode(DataContainer.Description);
            lblAssignedZonesHeader.Text = HttpUtility.HtmlEncode(DataContainer.AssignedZonesHeader);
        }

        protected void BindZonesTree()
        {
            // Change Checked to Disabled zones in a zone tree as we need disable those zones.
            SetCheckedState();

            // Disabled zones are set before binding so the data source carries them into the new
            // nodes.
            ZonesTreeView.DataSource = DataContainer.ZoneDataSource;
            ZonesTreeView.DataBind();

            // Check the nodes which match assigned Zones
            SetCheckedZones(ZonesTreeView.Nodes);
        }

        private void SetCheckedState()
        {
            // Only Intermediate zones that exist in the data source's Zones are disabled;
            // ToDictionary throws if an id repeats.
            DataContainer.ZoneDataSource.DisabledZones = DataContainer.AssignedZones
                .Where(az => az.checkedState == ECheckedState.Intermediate && DataContainer.ZoneDataSource.Zones.ContainsKey(az.Id))
                .Select(az => DataContainer.ZoneDataSource.Zones[az.Id])
                .ToDictionary(z => z.ID);
        }

        private void SetCheckedZones(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                // Every node value must parse as a zone id, or int.Parse throws.
                int zoneId = int.Parse(node.Value);

                // Runs after binding and recurses through every level, so checks match
                // AssignedZones at any depth.
                node.Checked = DataContainer.AssignedZones.Any(z => z.Id == zoneId);
                if (node.ChildNodes != null && node.ChildNodes.Count > 0)
                {
                    SetCheckedZones(node.ChildNodes);
                }
            }
        }

        private void RefreshSelectedZonesTable()
        {
            // Sorted by name and HTML-encoded; Intermediate zones are wrapped in a gray span after
            // encoding, so that span is their only markup.
            List<AssignedItem> assignedZones = DataContainer.AssignedZones
                .OrderBy(az => az.Name)
                .Select(az =>
                    new AssignedItem
                        {
                            Id = az.Id,
                            Name = az.checkedState == ECheckedState.Intermediate
                                ? "<span class=\"GrayListItem\">" + HttpUtility.HtmlEncode(az.Name) + "</span>"
                                : HttpUtility.HtmlEncode(az.Name)
                        }).ToList();

            // StorageName ties the list to the same key the container is stored under.
            SelectedZonesControl.RefreshSelectedItems(PropertyName, assignedZones.ToArray(), StorageName);
        }

        #endregion Methods 
    }
}
