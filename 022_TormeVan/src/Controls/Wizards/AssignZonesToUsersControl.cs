/*
 * Drives a wizard step where zones are assigned to a user or to clients. The page's tree, filter,
 * type list, select-all and clear controls all act on one IZonesAssignmentDataContainer, and after
 * each change BindZonesTree redraws the tree from it. The wizard's view name picks the container,
 * and wizard storage keeps it, so selections survive postbacks. On first activation the type list
 * is filled and a filter run binds the tree. On each pre-render of the active step, the container
 * writes its selection into SelectedZonesControl, and the header, labels and assigned-zones list
 * are rebuilt from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AppServer.DataContracts;
using TormeVan.Base;
using TormeVan.PelroRix;
using TormeVan.DTO;

namespace TormeVan.Controls.Wizards
{
    public class AssignZonesToUsersControl : SelrifenBaseWizardStepPageControl
    {
        protected const string PropertyName = "Zones";
        /// <summary>
        /// Cached for the current request; the wizard storage under StorageName keeps it across
        /// postbacks.
        /// </summary>
        private IZonesAssignmentDataContainer _dataContainer;
        /// <summary>
        /// True while BindZonesTree binds and checks nodes, so that check-change events raised by
        /// that work are ignored.
        /// </summary>
        private bool _binding;

        #region Controls
        protected Label DescriptionLabel;
        protected DropDownList ZoneTypes;
        protected Button FilterButton;
        protected TextBox FilterTextBox;
        protected CheckBox SelectAll;
        protected Label lblAssignedZonesHeader;
        protected LinkButton ClearButton;
        protected TreeView ZonesTreeView;
        protected PropertiesSelectedList SelectedZonesControl;
        #endregion
        private string StorageName
        {
            // For a view named ClientPropertiesWizard this gives ClientPropertiesWizard_Zones, so
            // each wizard view keeps its own container.
            get { return String.Format("{0}_{1}", WizardReference.viewName, PropertyName); }
        }

        public IZonesAssignmentDataContainer DataContainer
        {
            get
            {
                // Looks in the field first and then in wizard storage; a new container is built
                // and stored only when neither has one.
                if (_dataContainer == null)
                {
                    _dataContainer = WizardReference.GetDataFromDataContainer(StorageName) as IZonesAssignmentDataContainer;
                    if (_dataContainer == null)
                    {
                        _dataContainer = CreateZonesAssignmentDataContainer();
                        WizardReference.SetDataToDataContainer(StorageName, _dataContainer);
                    }
                }
                return _dataContainer;
            }
        }

        public BackupClientResponseDTO GetZonesAssignedToBackupClients(string[] objectIds)
        {
            ZonesAssignmentToClientDataContainer dataService = new ZonesAssignmentToClientDataContainer(objectIds);
            var response = new BackupClientResponseDTO();

            response.Zones = new List<Zone>();
            // The display name is the part after the first backslash of the full name, so A\B
            // gives Name B while FqName keeps A\B; a name without a backslash makes the index
            // throw.
            dataService.AssignedZones.ForEach(zone => response.Zones.Add(new Zone { ID = zone.Id, Name = zone.Name.Split('\\')[1], FqName = zone.Name }));
            return response;
        }

        /// <summary>
        /// Creates the EditDataContainer according to current view's name.
        /// </summary>
        /// <returns>EditDataContainer</returns>
        private IZonesAssignmentDataContainer CreateZonesAssignmentDataContainer()
        {
            ZonesAssignmentToDataContainerBase dataContainer;

            // The view name decides whose zones are edited: a single user taken from the first
            // SIDS parameter, or every client in client_id; any other view gets null.
            switch (WizardReference.viewName)
            {
                case "AssignZoneToUsersWizard":
                    // Should be only one user as we can assign only one of the zone to user at a time
                    dataContainer = new ZonesAssignmentToUserDataContainer(GetIdsFromParameters("SIDS")[0]);
                    break;
                case "ClientPropertiesWizard":
                    dataContainer = new ZonesAssignmentToClientDataContainer(GetIdsFromParameters("client_id"));
                    break;
                default:
                    dataContainer = null;
                    break;
            }
            return dataContainer;
        }

        #region Event Handlers

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Handlers are wired on every request because server-side event subscriptions are not
            // kept across postbacks.
            ZonesTreeView.TreeNodeCheckChanged += new TreeNodeEventHandler(ZonesTreeView_TreeNodeCheckChanged);
            ZonesTreeView.TreeNodeDataBound += new TreeNodeEventHandler(ZonesTreeView_TreeNodeDataBound);
            // Reading DataContainer here creates or restores the container before any event
            // handler runs; the cast below requires the wizard to be a WizardFX.
            SelectedZonesControl.WizardReference = WizardReference;
            ((WizardFX)WizardReference).RunActionAfterSaving += DataContainer.OnRunActionAfterSaving;
        }

        protected override void OnStepActivated()
        {
            // Only the first activation fills the type list, so later activations keep the user's
            // chosen type and filter.
            if (IsFirstActivation)
            {
                var temp = new List<ZoneType>(DataContainer.ZoneTypes.Values);

                ZoneTypes.DataSource = temp;
                ZoneTypes.DataBind();

                // Runs the filter with the current text and the selected type, which gives the
                // tree its first binding.
                FilterButton_Click(null, null);
            }
        }

        /// <summary>
        /// PreRender is used here in order to have element values and texts set right before the elements are rendered.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            SelectedZonesControl.Visible = IsActive;

            // An inactive step hides the selected list and skips all refresh work.
            if (!IsActive) return;

            // Pushes the current selection into SelectedZonesControl on every render, so a save
            // sees the latest choice; the client container, for one, fills the assigned and
            // unassigned Zones arrays and the client ids.
            DataContainer.SaveChanges(SelectedZonesControl);
            SetHeader();
            SetLabels();
            SetCheckboxStyles();
            RefreshSelectedZonesTable();

            // ClientID is passed because inside naming containers the tree's rendered id differs
            // from its server id.
            ScriptManager.RegisterStartupScript(this, GetType(), "attachHandlers", string.Format("Role_ZoneAttachPostbackHandlerToCheckboxes('{0}');", ZonesTreeView.ClientID), true);
        }

        protected void FilterButton_Click(object sender, EventArgs e)
        {
            DataContainer.FilterZone(FilterTextBox.Text, int.Parse(ZoneTypes.SelectedValue));
            BindZonesTree();
        }

        /// <summary>
        /// OnCheckedChanged event handler for SelectAll checkbox.
        /// </summary>
        protected void SelectAll_CheckedChanged(object sender, EventArgs e)
        {
            // Selects or clears every zone key the container currently holds, following the box's
            // new state.
            DataContainer.SelectZones(DataContainer.Zones.Keys.ToList(), SelectAll.Checked);
            BindZonesTree();
        }

        protected void ClearButton_Click(object sender, EventArgs e)
        {
            // Unchecks the box as well, so it does not still show all selected after the
            // assignments are cleared.
            SelectAll.Checked = false;
            DataContainer.SelectZones(DataContainer.AssignedZones.Select(z => z.Id).ToList(), false);
            BindZonesTree();
        }

        /// <summary>
        /// TreeNodeCheckChanged event handler for ZonesTreeView.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ZonesTreeView_TreeNodeCheckChanged(object sender, TreeNodeEventArgs e)
        {
            // Mono's TreeView raises this for every Checked set, also those the binding below makes: only a user's
            // check counts.
            if (_binding) return;
            // The container updates its selection and returns whether the tree must be redrawn;
            // the client container does so for any node whose value parses as an integer.
            if (DataContainer.TreeNodeCheckChanged(e))
            {
                BindZonesTree();
            }
        }

        /// <summary>
        /// Sets the checked state of a bound zone node.
        /// </summary>
        protected void ZonesTreeView_TreeNodeDataBound(object sender, TreeNodeEventArgs e)
        {
            Zone zone = e.Node.DataItem as Zone;
            if (zone != null)
            {
                // Nodes whose data item is not a Zone keep the state they were bound with.
                e.Node.Checked = DataContainer.AssignedZones.Any(z => z.Id == zone.ID);
            }
        }
        #endregion

        #region Private methods
        private void SetCheckboxStyles()
        {
            // Run by jQuery on page load, this adds the GrayCheckbox class to the grandparent of
            // each element carrying it.
            string scriptJS = String.Format("$('.{0}').parent().parent().addClass('{0}');", "GrayCheckbox");
            ScriptManager.RegisterStartupScript(this, GetType(), "SetCheckboxStyles", scriptJS, true);
        }

        /// <summary>
        /// Set the header of wizard step.
        /// </summary>
        private void SetHeader()
        {
            SelectAll.Visible = DataContainer.EnableAllSelected;
            // The header is HTML-encoded once and then used both as the title attribute and as the
            // visible text.
            var userNames = HttpUtility.HtmlEncode(string.Format(Resources.Texts.Wizard_AssignZoneToUser_Header, DataContainer.AssignedTo));
            ((WizardFX)WizardReference).SetHeader(string.Format("<div class='headerText' title='{0}'>{0}</div>", userNames));
        }

        private void SetLabels()
        {
            DescriptionLabel.Text = HttpUtility.HtmlEncode(DataContainer.Description);
            lblAssignedZonesHeader.Text = HttpUtility.HtmlEncode(DataContainer.AssignedZonesHeader);
        }

        /// <summary>
        /// Binds the zones to ZonesTreeView.
        /// </summary>
        protected void BindZonesTree()
        {
            // Disabled zones must be on the data source before DataBind reads it.
            SetCheckedState();
            _binding = true;
            ZonesTreeView.DataSource = DataContainer.ZoneDataSource;
            ZonesTreeView.DataBind();
            // Check marks are set again on every level after binding, so each node follows
            // AssignedZones whatever its data item.
            SetCheckedZones(ZonesTreeView.Nodes);
            _binding = false;
        }

        private void SetCheckedState()
        {
            // Zones assigned in the intermediate state that exist in the data source become its
            // disabled set, keyed by zone ID.
            DataContainer.ZoneDataSource.DisabledZones =
                 DataContainer.AssignedZones
                 .Where(az => az.checkedState == ECheckedState.Intermediate && DataContainer.ZoneDataSource.Zones.ContainsKey(az.Id))
                 .Select(az => DataContainer.ZoneDataSource.Zones[az.Id])
                 .ToDictionary(z => z.ID);
        }

        /// <summary>
        /// Iterates through the Zones TreeView nodes recursively and sets their checked state
        /// </summary>
        /// <param name="nodes">Zones TreeView</param>
        private void SetCheckedZones(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                // Each node's Value must be an integer zone id, or parsing throws.
                int zoneId = Int32.Parse(n.Value);
                n.Checked = DataContainer.AssignedZones.Any(z => z.Id == zoneId);
                if (n.ChildNodes != null && n.ChildNodes.Count > 0)
                {
                    SetCheckedZones(n.ChildNodes);
                }
            }
        }

        /// <summary>
        /// Refresh selected zones table
        /// </summary>
        private void RefreshSelectedZonesTable()
        {
            List<AssignedItem> selectedItems = new List<AssignedItem>();

            foreach (var az in DataContainer.AssignedZones.OrderBy(az => az.Name))
            {
                // The name is encoded before intermediate items are wrapped in the gray span, so
                // only that span stays as markup.
                selectedItems.Add(new AssignedItem { Id = az.Id, Name = az.checkedState == ECheckedState.Intermediate ? "<span class=\"GrayListItem\">" + HttpUtility.HtmlEncode(az.Name) + "</span>" : HttpUtility.HtmlEncode(az.Name) });
            }

            SelectedZonesControl.RefreshSelectedItems(PropertyName, selectedItems.ToArray(), StorageName);
        }

        private struct ZoneNode
        {
            public int zoneID;
            public int zoneLevel;

            public ZoneNode(int id, int level)
            {
                zoneID = id;
                zoneLevel = level;
            }
        }

        #endregion
    }
}
