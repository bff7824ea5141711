using System.Collections.Generic;
using Entities;
using Common;
using Common.Enums;

namespace BLL.Group
{
	public class UserBLL
	{		
		/// <summary>
		/// Ensures that the local administrator account is added as an admin user.
		/// </summary>
        public static void EnsureLocalAccountIsAddedAsAdminUser()
        {
            // Add the Local administrator account first
            DAL.UserDAL.Instance.EnsureLocalAccountIsAddedAsAdminUser();
            // then into the authorization store's groups, as adding a user does
            AppServer.Security.SecurityManager.Instance.UpdateUsers();
        }

        // Copy zones
        public static void CopyZonesBetweenUsers(string UserSidFrom, string UserSidTo)
        {
            // Get the zones of the source user
            List<Entities.Zone.ZoneEntity> zoneList = DAL.ZoneDAL.Instance.GetZonesByUserSid(UserSidFrom);
            // Each zone of the source user falls into at most one of these three lists, according
            // to its assignment type; zones with any other type are not copied.
            List<int> zonesInChargeOf = new List<int>();
            List<int> zonesInChargeOfZoneSubTree = new List<int>();
            List<int> zonesInChargeOfZoneOnly = new List<int>();

            // Filter out into 3 groups
            foreach (var zone in zoneList)
            {
                if (zone.UserZoneAssignmentType == EUserZoneAssignmentType.InChargeOf)
                    zonesInChargeOf.Add(zone.ID);
                if (zone.UserZoneAssignmentType == EUserZoneAssignmentType.InChargeOfZoneSubtree)
                    zonesInChargeOfZoneSubTree.Add(zone.ID);
                if (zone.UserZoneAssignmentType == EUserZoneAssignmentType.InChargeOfZoneOnly)
                    zonesInChargeOfZoneOnly.Add(zone.ID);
            }

            // Assign the zones to the target user
            GroupBLL.UpdateUserZoneAssignment(UserSidTo, zonesInChargeOf, EUserZoneAssignmentType.InChargeOf, true);
            // Only the first call passes true; the later two pass false, so their order after the
            // first matters.
            GroupBLL.UpdateUserZoneAssignment(UserSidTo, zonesInChargeOfZoneSubTree, EUserZoneAssignmentType.InChargeOfZoneSubtree, false);
            // An empty list is still passed through, so every assignment type is sent to the
            // target user even when the source user had none of it.
            GroupBLL.UpdateUserZoneAssignment(UserSidTo, zonesInChargeOfZoneOnly, EUserZoneAssignmentType.InChargeOfZoneOnly, false);
        }
    }
}
