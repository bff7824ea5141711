/*
 * Defines what a holder of zone-assignment data must offer: zone types and zones keyed by integer
 * ID, the current assignments, and operations to filter, select zones by ID and save into a
 * PropertiesSelectedList. Only AssignedItems can be set; every other property is read-only.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using TormeVan.PelroRix;
using AppServer.DataContracts;
using System.Web.UI.WebControls;
using Common;

namespace TormeVan.Controls.Wizards.Obladex
{
    public interface IZonesAssignmentDataContainer
    {
        String AssignedTo { get; }
        String Description { get; }
        String AssignedZonesHeader { get; }
        bool EnableAllSelected { get; }
        Dictionary<Int32, ZoneType> ZoneTypes { get; }
        Dictionary<Int32, Zone> Zones { get; }
        List<AssignedItem> AssignedZones { get; }
        Dictionary<String, AssignedItem[]> AssignedItems { get; set; }
        ZoneDataSource ZoneDataSource { get; }
        void FilterZone(string filterString, int selectedZoneTypeId);
        void SelectZones(List<Int32> zoneIds, bool isSelected);
        void SaveChanges(PropertiesSelectedList container);
        void OnRunActionAfterSaving(object sender, RunActionAfterSavingEventArgs e);
        bool TreeNodeCheckChanged(TreeNodeEventArgs e);
    }
}
