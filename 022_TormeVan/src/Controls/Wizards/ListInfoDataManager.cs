using System.Collections.Generic;
using TormeVan.PelroRix;
using AppServer.DataContracts;

namespace TormeVan.Controls.Wizards
{
    /// <summary>
    /// ChangesType names the kind of edit passed to ListInfoChangedHandler.
    /// </summary>
    public enum ChangesType { Add, Remove, Clear, ChangeNegate }

    /// <summary>
    /// The list is passed by ref, so a handler may swap in a whole new list as well as edit the one
    /// it was given.
    /// </summary>
    public delegate void GetAffectedListInfosHandler(ref List<ListCriteriaInfoContainerItem> items);

    /// <summary>
    /// This contract has the same members as the one in the Obladex namespace, but the two are separate
    /// types, so one cannot stand in for the other.
    /// </summary>
    public interface IZonesAssignmentDataContainer
    {
        string AssignedTo { get; }
        string Description { get; }
        string AssignedZonesHeader { get; }
        bool EnableAllSelected { get; }
        Dictionary<int, ZoneType> ZoneTypes { get; }
        Dictionary<int, Zone> Zones { get; }
        List<AssignedItem> AssignedZones { get; }
        /// <summary>
        /// This is the only settable member; the maps keyed by int are keyed by zone type id and
        /// zone id.
        /// </summary>
        Dictionary<string, AssignedItem[]> AssignedItems { get; set; }
        ZoneDataSource ZoneDataSource { get; }
        void FilterZone(string filterString, int selectedZoneTypeId);
        void SelectZones(List<int> zoneIds, bool isSelected);
        void SaveChanges(PropertiesSelectedList container);
        void OnRunActionAfterSaving(object sender, RunActionAfterSavingEventArgs e);
        bool TreeNodeCheckChanged(System.Web.UI.WebControls.TreeNodeEventArgs e);
    }

    public delegate void ListInfoChangedHandler(ChangesType changesType, ListCriteriaInfoContainerItem dataItemDepend);
}
