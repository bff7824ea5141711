using System;
using System.Collections.Generic;
using System.Linq;
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using AppServer.DataContracts;
using System.Text;
using System.Web.UI.WebControls;

namespace TormeVan.Controls.Wizards
{
    /// <summary>
    /// Zone assignment data container for editing data in client dialog.
    /// </summary>
    public class ZonesAssignmentToClientDataContainer : ZonesAssignmentToDataContainerBase
    {
        /// <summary>
        /// Sorted by name in LoadClients, so AssignedTo lists the clients alphabetically.
        /// </summary>
        protected List<Client> _clients;

        private string[] clientIds;

        protected override bool ExcludeAssetZones { get { return true; } }

        /// <summary>
        /// LoadClients must run before LoadAssignedZones, because the assigned-zone query is built
        /// from the loaded client IDs.
        /// </summary>
        public ZonesAssignmentToClientDataContainer(string[] objectIds)
            : base(string.Empty)
        {
            clientIds = objectIds;

            LoadClients();
            LoadAssignedZones();
        }

        /// <summary>
        /// Load zones that are already assigned to the client
        /// </summary>
        private void LoadAssignedZones()
        {
            _assignedZones = new List<AssignedItem>();
            // The result is indexed by the "Zones" key, so the service response must contain that
            // key.
            AssignedItems = ClientExecutorHolder.Holder.Client.GetItemsAssignedToClients(_clients.Select(client => client.ID).ToArray());

            // A snapshot of this unsorted list is kept in _assignedOriginalZones. SaveChanges
            // compares against it to find zones that were removed.
            foreach (AssignedItem container in AssignedItems["Zones"])
            {
                _assignedZones.Add(new AssignedItem() { Id = container.Id, ParentId = container.ParentId, Name = container.Name, checkedState = container.checkedState });
            }
            // Copy unchanged source object
            _assignedOriginalZones = _assignedZones.ToList();
            // Order by name
            _assignedZones = _assignedZones.OrderBy(x => x.Name).ToList();
        }

        /// <summary>
        /// Load info about the clients
        /// </summary>
        private void LoadClients()
        {
            Client[] clientList = ClientExecutorHolder.Holder.Client.GetClientsByClientIds(clientIds);

            _clients = clientList.ToList();
            _clients = _clients.OrderBy(x => x.Name).ToList();
        }

        /// <summary>
        /// Filters the zones according to the filter
        /// </summary>
        /// <param name="filterString">name of zones to filter by</param>
        /// <param name="selectedZoneTypeId">zone type id to filter by</param>
        public override void FilterZone(string filterString, int selectedZoneTypeId)
        {
            base.FilterZone(filterString, selectedZoneTypeId);


            // Insert the missing parent zones of the assigned zones.
            var assignedZonesById = AssignedZones.ToDictionary(z => z.Id);
            // Assigned zones whose parent exists in the data source but is not itself assigned get
            // all of their unassigned ancestors added as Checked items. The walk stops at the
            // first ancestor already assigned. GroupBy removes duplicates when siblings share
            // missing ancestors.
            var missingParentZones = AssignedZones.Where(az => (az.ParentId != null && ZoneDataSource.Zones.ContainsKey(az.ParentId.Value) && !assignedZonesById.ContainsKey(az.ParentId.Value))).SelectMany(az => ZoneDataSource.Zones[az.Id].Ancestors(zone => (zone.ParentId != null && !assignedZonesById.ContainsKey(zone.ParentId.Value)) ? ZoneDataSource.Zones[zone.ParentId.Value] : null)).GroupBy(zone => zone.ID).Select(gz => gz.First()).Select(zone => new AssignedItem { Id = zone.ID, ParentId = zone.ParentId, Name = zone.FqName, checkedState = ECheckedState.Checked }).ToList();

            if (missingParentZones.Any())
            {
                // The merged list is sorted by name again so the list shown to the user stays in
                // alphabetical order.
                _assignedZones = AssignedZones.Concat(missingParentZones).OrderBy(x => x.Name).ToList();

                // Need to refresh...
                assignedZonesById = AssignedZones.ToDictionary(z => z.Id);

                // Set the ancestors of intermediate zones to the intermediate state
                foreach (var az in _assignedZones.Where(a => a.checkedState == ECheckedState.Intermediate).SelectMany(c => c.Ancestors(iz => (iz.ParentId != null) ? assignedZonesById.GetOrDefault(iz.ParentId.Value, null) : null)))
                {
                    az.checkedState = ECheckedState.Intermediate;
                }
            }
        }

        #region IZonesAssignmentDataContainer Members
        /// <summary>
        /// Text displayed in the header of wizard step
        /// </summary>
        public override string AssignedTo
        {
            get
            {
                // One client shows its bare name. Several clients show, for example, " 2 clients:
                // A, B".
                if (_clients.Count == 1)
                {
                    return _clients[0].Name;
                }
                else
                {
                    StringBuilder builder = new StringBuilder();
                    builder.AppendFormat(" {0} clients: ", _clients.Count);
                    foreach (Client client in _clients)
                    {
                        builder.AppendFormat("{0}, ", client.Name);
                    }
                    // Remove last comma
                    if (builder.Length > 0)
                    {
                        // Drops the trailing ", " left by the loop.
                        builder.Remove(builder.Length - 2, 2);
                    }
                    return builder.ToString();
                }
            }
        }

        /// <summary>
        /// Description text on wizard step
        /// </summary>
        public override string Description
        {
            get { return Resources.Texts.Wizard_AssignZoneToClient_Description; }
        }

        /// <summary>
        /// Text in header of assigned zones control.
        /// </summary>
        public override string AssignedZonesHeader
        {
            get { return Resources.Texts.Wizard_AssignedProperties; }
        }

        /// <summary>
        /// If true, All Zones checkbox will be visible on UI
        /// </summary>
        public override bool EnableAllSelected
        {
            get { return false; }
        }

        /// <summary>
        /// Saves zone assignment data to container.
        /// </summary>
        /// <param name="container">PropertiesSelectedList container, usually the same container that the EditDataContainer is initialized with</param>
        public override void SaveChanges(PropertiesSelectedList container)
        {
            // Only Checked zones with no Checked child are saved. A checked parent that has a
            // checked child is implied by the child.
            List<AssignedItem> assignedList = new List<AssignedItem>();
            // Find assigned zones, but exclude parents without children assigned
            foreach (var selectedItem in AssignedZones)
                if (selectedItem.checkedState == ECheckedState.Checked && !AssignedZones.Any(z => z.checkedState == ECheckedState.Checked && z.ParentId == selectedItem.Id))
                {
                    assignedList.Add(new AssignedItem { Name = selectedItem.Name, Id = selectedItem.Id, checkedState = selectedItem.checkedState });
                }

            var assignedItemsById = AssignedZones.ToDictionary(item => item.Id);

            container.AssignedItems["Zones"] = assignedList.ToArray();
            // Zones present at load time but no longer in the list are unassigned. Intermediate
            // zones stay in the list, so they are not removed.
            container.UnAssignedItems["Zones"] = _assignedOriginalZones.Where(az => !assignedItemsById.ContainsKey(az.Id)).ToArray();
            container.IdsList = _clients.Select(client => client.ID).ToArray();
        }

        /// <summary>
        /// Calls when TreeNodeCheckChange event is raised in TreeView on the step.
        /// </summary>
        /// <param name="e">event args contain info which node is checked in tree</param>
        /// <returns>Should TreeView be refreshed?</returns>
        public override bool TreeNodeCheckChanged(TreeNodeEventArgs e)
        {
            bool refresh = false;
            int zoneId;
            if (int.TryParse(e.Node.Value, out zoneId))
            {
                List<int> zonesList;
                if (e.Node.Checked)
                {
                    // This throws if the checked node's zone is missing from ZoneDataSource.Zones.
                    var type = ZoneDataSource.Zones[zoneId].TypeId;
                    // If is zone type unique, uncheck other zones of that type
                    if (ZoneDataSource.ZoneTypes[type].Cardinality == 1)
                    {
                        var othersNodes = AssignedZones.Where(az => ZoneDataSource.Zones.ContainsKey(az.Id) && ZoneDataSource.Zones[az.Id].TypeId == type).Select(az => az.Id).ToList();
                        SelectZones(othersNodes, false);
                    }
                    // Check this and its parents
                    zonesList = GetAllParentZonesFromZoneID(zoneId);
                }
                else
                {
                    // Uncheck this and children
                    zonesList = GetAllChildZonesFromZoneID(zoneId);
                }

                // Checking also checks all parents, and unchecking also unchecks all children.
                // This keeps every checked zone's parent chain checked.
                SelectZones(zonesList, e.Node.Checked);
                refresh = true;
            }
            return refresh;
        }
        #endregion
    }
}
