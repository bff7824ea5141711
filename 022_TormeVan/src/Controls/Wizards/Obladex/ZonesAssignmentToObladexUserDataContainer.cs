/*
 * Assigns zones to a non-domain user whose numeric ID is passed as the object ID, and keeps Asset
 * zones in view. After the base constructor has loaded the tree, LoadUser turns on
 * parent-includes-children and fills the assigned list from the user's current zones. Zones whose
 * parent is also assigned are marked Intermediate. TreeNodeCheckChanged applies a checkbox change
 * to the zone's whole subtree, and OnRunActionAfterSaving sends the final ID list to the server.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;

using AppServer.DataContracts;

using TormeVan.PelroRix;
using TormeVan.CommonUI;
using Resources;

namespace TormeVan.Controls.Wizards.Obladex
{
    public class ZonesAssignmentToObladexUserDataContainer : ZonesAssignmentToDataContainerBase
    {
        protected ZUserInfo _user;

        protected override bool ExcludeAssetZones
        {
            get
            {
                return false;
            }
        }

        public override string AssignedTo
        {
            get
            {
                return _user != null ? _user.UserName : string.Empty;
            }
        }

        public override string Description
        {
            get
            {
                return Texts.Wizard_AssignZoneToUser_Description;
            }
        }

        public override string AssignedZonesHeader
        {
            get
            {
                return Texts.Wizard_AssignZoneToUser_AssignedZoneHeader;
            }
        }

        public ZonesAssignmentToObladexUserDataContainer(string objectId) : base(objectId)
        {
            // Runs after the base constructor, so the base loading code does not touch the
            // assigned-zone lists.
            LoadUser();
        }

        protected void LoadUser()
        {
            _parentIncludesChildren = true;

            // Created even when no user is found, so AssignedZones is an empty list rather than
            // null.
            _assignedZones = new List<AssignedItem>();
            _assignedOriginalZones = new List<AssignedItem>();
            
            // A non-numeric object ID makes int.Parse throw.
            var userId = int.Parse(_objectId);


            _user = ClientExecutorHolder.Holder.Client.FindNonDomainUserByUserId(userId);

            if (_user != null)
            {                
                foreach (var zone in _user.Zones)
                {
                    _assignedZones.Add(new AssignedItem
                    {
                        Id = zone.ID,
                        ParentId = zone.ParentId,
                        Name = zone.FqName,
                        checkedState = ECheckedState.Checked
                    });
                }

                // A separate list holding the items as first loaded, taken before any are marked
                // Intermediate.
                _assignedOriginalZones = _assignedZones.ToList();

                // A second pass, so that a parent is found wherever it appears in the user's zone
                // list.
                foreach (var zone in _user.Zones)
                {
                    if (zone.ParentId != null && _assignedZones.Any(z => z.Id == zone.ParentId))
                    {
                        _assignedZones.First(z => z.Id == zone.ID).checkedState = ECheckedState.Intermediate;
                    }
                }

                // ToArray copies the list, so later selection changes are not reflected in
                // AssignedItems.
                AssignedItems = new Dictionary<string, AssignedItem[]>() { { "Zones", _assignedZones.ToArray() } };
            }
        }

        public override void OnRunActionAfterSaving(object sender, RunActionAfterSavingEventArgs e)
        {
            if (_user == null)
            {
                return;
            }
            // Sends every assigned ID, whether it is Checked or Intermediate.
            ClientExecutorHolder.Holder.Client.UpdateZUserZoneAssignment(_user.Id, AssignedZones.Select(z => z.Id).ToArray());     
        }

        /// <summary>
        /// Node values that are not integers are ignored, and the method returns false. Unchecking
        /// a zone held as Intermediate, which comes from an assigned parent, is refused: the
        /// checkbox is set back to checked and the method returns false. Otherwise the zone and all
        /// loaded descendants are selected or removed together. For example, unchecking Checked
        /// zone 5 with descendants 8 and 12 removes 5, 8 and 12, and the method returns true.
        /// </summary>
        public override bool TreeNodeCheckChanged(TreeNodeEventArgs e)
        {
            var visibleInZone = false;
            
            if (int.TryParse(e.Node.Value, out int zoneID))
            {
                if (!e.Node.Checked)
                {
                    var item = AssignedZones.FirstOrDefault(z => z.Id == zoneID);
                    if (item != null && item.checkedState == ECheckedState.Intermediate)
                    {
                        e.Node.Checked = true;
                        return visibleInZone;
                    }
                }

                var zoneIds = GetAllChildZonesFromZoneID(zoneID);
                SelectZones(zoneIds, e.Node.Checked);
                visibleInZone = true;
            }

            return visibleInZone;
        }
        
    }
}
