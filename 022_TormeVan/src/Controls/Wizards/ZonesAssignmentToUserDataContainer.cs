/*
 * Assigns zones to a single user: the constructor fetches the user by the object ID and seeds the
 * assigned list from the user's zones. Tree checkbox changes are applied to the zone and all its
 * descendants. After saving, the whole assigned list is sent to the server for that user.
 */
namespace TormeVan.Controls.Wizards
{
   using System.Collections.Generic;
   using System.Linq;
   using System.Web.UI.WebControls;

   using global::Common;

   using AppServer.DataContracts;

   using TormeVan.CommonUI;
   using TormeVan.PelroRix;

   public class ZonesAssignmentToUserDataContainer : ZonesAssignmentToDataContainerBase
   {
      #region Members

      protected UserInfo _user;

      #endregion

      #region Overrides

      protected override bool ExcludeAssetZones
      {
         get { return false; }
      }

      public override string AssignedTo
      {
         get { return _user != null ? _user.Name : string.Empty; }
      }

      public override string Description
      {
         get { return Resources.Texts.Wizard_AssignZoneToUser_Description; }
      }

      public override string AssignedZonesHeader
      {
         get { return Resources.Texts.Wizard_AssignZoneToUser_AssignedZoneHeader; }
      }

      #endregion

      #region Constructors

      public ZonesAssignmentToUserDataContainer(string objectId)
         : base(objectId)
      {
         LoadUser();
      }

      #endregion

      #region Methods

      /// <summary>
      /// Called after the base constructor, so the zone lists already exist but _assignedZones is
      /// created only here.
      /// </summary>
      protected void LoadUser()
      {
         _parentIncludesChildren = true;

         _assignedZones = new List<AssignedItem>();
         _assignedOriginalZones = new List<AssignedItem>();
         UserInfo[] users = ClientExecutorHolder.Holder.Client.GetUsersBySIDS(new string[] { _objectId });
         if (users != null && users.Length > 0)
         {
            _user = users[0];

            foreach (var zone in _user.Zones)
            {
               _assignedZones.Add(new AssignedItem { Id = zone.ID, ParentId = zone.ParentId, Name = zone.Name, checkedState = ECheckedState.Checked });
            }
            // Copies the list, not the items, so the state changes below also show through this
            // snapshot.
            _assignedOriginalZones = _assignedZones.ToList();
            foreach (var zone in _user.Zones)
            {
               // A zone whose parent is also among the user's zones gets Intermediate, just as
               // AssignZone would have set it.
               if (zone.ParentId != null && _assignedZones.Any(z => z.Id == zone.ParentId))
               {
                  _assignedZones.First(z => z.Id == zone.ID).checkedState = ECheckedState.Intermediate;
               }
            }
            // Left null when no user is found.
            AssignedItems = new Dictionary<string, AssignedItem[]>{{"Zones", _assignedZones.ToArray()}};
         }
      }

      public override void OnRunActionAfterSaving(object sender, RunActionAfterSavingEventArgs e)
      {
         if (_user == null)
         {
            return;
         }
         // Intermediate zones are sent too, since every assigned ID goes into the array.
         ClientExecutorHolder.Holder.Client.UpdateUserZoneAssignment(_user.SID, _assignedZones.Select(z => z.Id).ToArray(), EUserZoneAssignmentType.Include, true);
      }

      /// <summary>
      /// Returns true only when the assignment changed; node values that are not integers are
      /// ignored.
      /// </summary>
      public override bool TreeNodeCheckChanged(TreeNodeEventArgs e)
      {
         int zid;
         bool shouldPostBack = false;
         if (int.TryParse(e.Node.Value, out zid))
         {
            if (e.Node.Checked == false)
            {
               AssignedItem z = _assignedZones.FirstOrDefault(zz => zz.Id == zid);
               // An Intermediate zone comes from its parent, so unchecking it is reverted on the
               // node and nothing changes.
               if (z != null && z.checkedState == ECheckedState.Intermediate)
               {
                  e.Node.Checked = true;
                  return shouldPostBack;
               }
            }

            // Example: checking 5 with child 8 adds 5 as Checked (if its own parent is not
            // assigned) and 8 as Intermediate; unchecking 5 removes both.
            var zoneIds = GetAllChildZonesFromZoneID(zid);
            SelectZones(zoneIds, e.Node.Checked);
            shouldPostBack = true;
         }

         return shouldPostBack;
      }
      #endregion
   }
}
