using System.Collections.Generic;
using System.Linq;
using Entities.Group;
using Entities.Reports;
using DAL.Obladex.Role;
using DAL.Obladex.Report;
using Common;
using Common.Enums;

namespace BLL.Obladex.Role
{
    public class ZRoleBLL
    {
        /// <summary>
        /// Retrieves a list of roles from the database.
        /// </summary>
        /// <returns></returns>
        public static List<ZRoleEntity> GetZRoles()
        {
            return ZRoleDAL.Instance.GetZRoles();
        }

        /// <summary>
        /// Adds a new role to the database.
        /// </summary>
        /// <param name="zRole"></param>
        public static EDBResult AddZRole(ZRoleEntity zRole)
        {
            return ZRoleDAL.Instance.AddZRole(zRole);
        }

        /// <summary>
        /// Updates a role in the database.
        /// </summary>
        /// <param name="zRole"></param>
        public static EDBResult UpdateZRole(ZRoleEntity zRole)
        {
            return ZRoleDAL.Instance.UpdateZRole(zRole);
        }

        /// <summary>
        /// Deletes roles from the database.
        /// </summary>
        /// <param name="roleIds"></param>
        public static EDBResult DeleteZRole(int[] roleIds)
        {
            return ZRoleDAL.Instance.DeleteZRole(roleIds);
        }

        /// <summary>
        /// Assigns report sets to roles.
        /// </summary>
        /// <param name="roleIds"></param>
        /// <param name="reportSetIds"></param>
        public static EDBResult AssignReportSetsToRoles(int[] roleIds, int[] reportSetIds)
        {
            // The restricted-user disallowed report list is rebuilt after every assignment change
            // so that it follows the new role access. The rebuild runs whatever result is
            // returned.
            var returnValue = ZRoleDAL.Instance.AssignReportSetsToRoles(roleIds, reportSetIds);
            BLL.UIMetadataBLL.SetRestrictedUserDisallowedReports();
            return returnValue;
        }

        /// <summary>
        /// Unassigns report sets from roles.
        /// </summary>
        /// <param name="roleIds"></param>
        /// <param name="reportSetIds"></param>
        public static EDBResult UnassignReportSetsFromRoles(int[] roleIds, int[] reportSetIds)
        {
            // The disallowed report list is recomputed here as well, so that removed access takes
            // effect.
            var returnValue = ZRoleDAL.Instance.UnassignReportSetsFromRoles(roleIds, reportSetIds);
            BLL.UIMetadataBLL.SetRestrictedUserDisallowedReports();
            return returnValue;
        }

        /// <summary>
        /// Retrieves a list of roles assigned to a user.
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static List<ZRoleEntity> GetZRolesAssignedToUser(int userId)
        {
            return ZRoleDAL.Instance.GetZRolesAssignedToUser(userId);
        }
    }
}
