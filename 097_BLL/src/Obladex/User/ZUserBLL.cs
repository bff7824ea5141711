using System.Collections.Generic;
using DAL.Obladex;
using DAL.Obladex.Report;
using DAL.Obladex.User;
using Entities.Group;
using Entities.Reports;
using Common.Enums;
using System.Linq;


namespace BLL.Obladex.User
{
    public class ZUserBLL
    {
        /// <summary>
        /// Adds a new user to the zuser table.
        /// </summary>
        /// <param name="zUser"></param>
        public static EDBResult AddZUser(ZUserEntity zUser)
        {
            return ZUserDAL.Instance.AddZUser(zUser);
        }

        public static AppServer.DataContracts.ZUserInfo GetZUser(string userName)
        {
            // Returns null when no user is found, because the mapper passes null through.
            return MapEntitytoDataContract(ZUserDAL.Instance.GetZUser(userName));
        }
        public static AppServer.DataContracts.ZUserInfo GetZUserById(int user_id)
        {
            return MapEntitytoDataContract(ZUserDAL.Instance.GetZUserById(user_id));
        }

        /// <summary>
        /// Updates a user in the zuser table.
        /// </summary>
        /// <param name="zUser"></param>
        public static void UpdateZUser(ZUserEntity zUser)
        {
            ZUserDAL.Instance.UpdateZUser(zUser);
        }

        /// <summary>
        /// Deletes user from the zuser table.
        /// </summary>
        /// <param name="userId"></param>
        public static void DeleteZUser(int userId, string userName)
        {
            ZUserDAL.Instance.DeleteZUser(userId, userName);
        }

        /// <summary>
        /// Deletes users from the zuser table
        /// </summary>
        /// <param name="userIds"></param>
        public static EDBResult DeleteZUsers(int[] userIds)
        {
            return ZUserDAL.Instance.DeleteZUsers(userIds);
        }

        public static int ZUserLogin(string userName, string password)
        {
            return ZUserDAL.Instance.ZUserLogin(userName, password);
        }

        /// <summary>
        /// Assigns users to a role.
        /// </summary>
        /// <param name="roleId"></param>
        /// <param name="userIds"></param>
        public static EDBResult AssignUsersToRole(int roleId, int[] userIds)
        {
            return ZUserDAL.Instance.AssignUsersToRole(roleId, userIds);
        }

        /// <summary>
        /// Unassigns users from a role.
        /// </summary>
        /// <param name="roleId"></param>
        /// <param name="userIds"></param>
        public static EDBResult UnassignUsersFromRole(int roleId, int[] userIds)
        {
            return ZUserDAL.Instance.UnassignUsersFromRole(roleId, userIds);
        }

        public static EDBResult UpdateZUserZoneAssignment(int user_id, int[] zonesIds)
        {
            return ZUserDAL.Instance.UpdateZUserZoneAssignment(user_id, zonesIds);
        }

        public static Dictionary<string, string> GetAllZUserPasswords()
        {
            return ZUserDAL.Instance.GetAllZUserPasswords();
        }

        /// <summary>
        /// A null entity maps to null. The zones are mapped through ZoneBLL.
        /// </summary>
        public static AppServer.DataContracts.ZUserInfo MapEntitytoDataContract(ZUserEntity entity)
        {
            if (entity == null)
            {
                return null;
            }
            return new AppServer.DataContracts.ZUserInfo(entity.Id, entity.UserName, entity.Password, entity.EmailAddress, entity.AuthenticationType, entity.ClientName, entity.LastLoginTime, ZoneBLL.MapEntitiesToDataContracts(entity.Zones));
        }
    }
}
