/*
 * Runs the role stored procedures through one lazily created shared instance. Reads return lists
 * through the inherited Execute_GetList. Each write builds a SqlParameter list whose last entry is
 * the @error_code output, runs the procedure, then reads that code back from the end of the list
 * and translates it with GetDBResult, with each method giving its own failure value. Id arrays are
 * checked by IsValidReportSetIds and turned into single-column Id tables by GetDBIds before being
 * sent as structured parameters. Exceptions from the write procedures are logged and returned as
 * failure results rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Common;
using Common.Enums;
using Entities.Group;

namespace DAL.Obladex.Role
{
    public class ZRoleDAL : ItemDAO<ZRoleEntity, ZRoleMaterializator>
    {
        /// <summary>
        /// Protected so callers get the object through Instance instead of constructing their own.
        /// </summary>
        protected ZRoleDAL() { }

        /// <summary>
        /// Creates the DAO on first access and returns that same object on later calls. _instance
        /// is a static of the closed type ItemDAO&lt;ZRoleEntity, ZRoleMaterializator&gt;, so this
        /// slot is separate from the slots of DAOs built on other entity and materializator pairs.
        /// </summary>
        public static ZRoleDAL Instance
        {
            get
            {
                if (ItemDAO<ZRoleEntity, ZRoleMaterializator>._instance == null)
                    ItemDAO<ZRoleEntity, ZRoleMaterializator>._instance = new ZRoleDAL();

                return (ZRoleDAL)ItemDAO<ZRoleEntity, ZRoleMaterializator>._instance;
            }
        }

        public List<ZRoleEntity> GetZRoles()
        {
            // Calls UmpGetAllRoles with no parameters and returns the materialized rows.
            return this.Execute_GetList("UmpGetAllRoles");
        }

        private EDBResult GetDBResult(int dbCode, EDBResult failedCode) {

            if (dbCode == 0)
                return EDBResult.Success;

            if (6 == dbCode)
                return EDBResult.DuplicateKey;

            return failedCode;

        }

        public EDBResult AddZRole(ZRoleEntity zRole)
        {

            // A null role is logged and rejected before any parameters are built.
            if (zRole == null)
            {
                Log.Error("Cannot add empty role");
                return EDBResult.Failed;
            }

            // Order matters: @error_code must stay the last parameter added, because every read
            // below takes parameters[parameters.Count - 1]. Adding a parameter after it would make
            // those reads pick up the wrong value.
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddOutputParameter("@roleId", SqlDbType.Int, 0);
            parameters.AddInputParameter("@roleName", SqlDbType.VarChar, zRole.Name);
            parameters.AddInputParameter("@description", SqlDbType.VarChar, zRole.Description);
            parameters.AddOutputParameter("@error_code", SqlDbType.Int);
            Log.Info($"Adding role, role name is: {zRole.Name}");

            int dbResult;
            try
            {
                this.Execute_StoredProcedure("UmpAddRole", parameters);
            }

            catch (Exception ex)
            {
                // On an exception, the error code is logged as it stands at that point and the
                // method returns Failed without going through GetDBResult.
                Log.Error(String.Format("Add role:{0}, with error code:{1}, message:{2}", zRole.Name, parameters[parameters.Count - 1].Value, ex.Message));
                return EDBResult.Failed;
            }

            // Reached only when the procedure completed, and the cast expects the output to hold
            // an int.
            dbResult = (int)parameters[parameters.Count - 1].Value;

            // A code of 6 comes back as DuplicateKey, 0 as Success, and everything else as Failed.
            return GetDBResult(dbResult, EDBResult.Failed);
        }

        public EDBResult UpdateZRole(ZRoleEntity zRole)
        {
            // Unlike AddZRole, a null role here reports RoleNotExists rather than Failed.
            if (zRole == null)
            {
                Log.Error("Cannot update empty role");
                return EDBResult.RoleNotExists;
            }

            List<SqlParameter> parameters = new List<SqlParameter>();

            parameters.AddInputParameter("@roleId", SqlDbType.Int, zRole.Id);
            parameters.AddInputParameter("@roleName", SqlDbType.VarChar, zRole.Name);
            parameters.AddInputParameter("@description", SqlDbType.VarChar, zRole.Description);
            parameters.AddOutputParameter("@error_code", SqlDbType.Int);
            Log.Info($"Updating role, role name is: {zRole.Name}");


            int dbResult;
            try
            {
                this.Execute_StoredProcedure("UmpUpdateRole", parameters);
            }

            catch (Exception ex)
            {
                Log.Error(String.Format("Update role:{0}, with error code:{1}, message:{2}", zRole.Name, parameters[parameters.Count - 1].Value, ex.Message));
                return EDBResult.Failed;
            }

            dbResult = (int)parameters[parameters.Count - 1].Value;

            // A code of -1 is only logged here. GetDBResult still maps it to RoleNotExists, as it
            // does for every other non-zero code except 6.
            if (dbResult == -1)
            {
                Log.Error(String.Format("Role id:{0} not found while updating role:{1}", zRole.Id.ToString(), zRole.Name));
            }

            return GetDBResult(dbResult, EDBResult.RoleNotExists);
        }

        public EDBResult DeleteZRole(int[] roleIds)
        {

            // Role ids go through IsValidReportSetIds, so a null or empty array returns
            // InvaildReportSet before any database call.
            if (!IsValidReportSetIds(roleIds))
            {
                Log.Error($"Unexpected empty role ids in delete role");

                return EDBResult.InvaildReportSet;
            }

            List<SqlParameter> parameters = new List<SqlParameter>();

            // Each role id becomes one row in the Id column, and the whole table goes as a single
            // structured (table-valued) parameter.
            DataTable dataTable = GetDBIds(roleIds);
            parameters.AddInputParameter("@roleIds", SqlDbType.Structured, dataTable);
            parameters.AddOutputParameter("@error_code", SqlDbType.Int, 0);

            Log.Info($"Deleting roles");

            int dbResult;
            try
            {
                this.Execute_StoredProcedure("UmpDeleteRole", parameters);
            }

            catch (Exception ex)
            {
                // On an exception, the current error code is logged and InvaildReportSet is
                // returned.
                dbResult = (int)parameters[parameters.Count - 1].Value;

                Log.Error(String.Format("Delete roles, with error code:{0}, message:{1}", dbResult.ToString(), ex.Message));
                return EDBResult.InvaildReportSet;
            }

            dbResult = (int)parameters[parameters.Count - 1].Value;

            // -1 is logged as roles not found, then mapped like any other failure code.
            if (dbResult == -1)
            {
                Log.Error("Roles not found in delete");
            }

            return GetDBResult(dbResult, EDBResult.InvaildReportSet);

        }

        /// <summary>
        /// Returns true for any non-null, non-empty array. Its contents, such as zeros, negatives
        /// or duplicates, are not checked.
        /// </summary>
        private bool IsValidReportSetIds(int[] reportSetIds)
        {
            if (reportSetIds == null || reportSetIds.Length == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a one-column int table named Id with one row per element, in array order, keeping
        /// duplicates. For example, {3, 3, 7} gives three rows. A null or empty array gives the
        /// column with no rows.
        /// </summary>
        private DataTable GetDBIds(int[] reportSetIds)
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("Id", typeof(int));
            if (IsValidReportSetIds(reportSetIds))
            {
                foreach (var reportId in reportSetIds)
                {
                    dataTable.Rows.Add(reportId);
                }
            }

            return dataTable;
        }

        public EDBResult AssignReportSetsToRoles(int[] roleIds, int[] reportSetIds)
        {
            
            // Both arrays must be non-empty. If either is null or empty, the method returns Failed
            // before any table is built.
            if (!IsValidReportSetIds(roleIds))
            {
                Log.Error("Unexpected empty role ids in report set assignment");
                return EDBResult.Failed;
            }

            if (!IsValidReportSetIds(reportSetIds))
            {
                Log.Error("Unexpected empty report set ids in role assignment");
                return EDBResult.Failed;
            }

            List<SqlParameter> parameters = new List<SqlParameter>();
            DataTable roleIdTable = GetDBIds(roleIds);
            DataTable repIdTable = GetDBIds(reportSetIds);
            int error_code = 0;
            // Both tables go as structured parameters, report sets first and then roles, with
            // @error_code added last so the index read below finds it.
            parameters.AddInputParameter("@reportSetIds", SqlDbType.Structured, repIdTable);
            parameters.AddInputParameter("@roleIds", SqlDbType.Structured, roleIdTable);
            parameters.AddOutputParameter("@error_code", SqlDbType.Int, error_code);
            Log.Info("Assigning report sets to roles");

            int dbResult;
            try
            {
                this.Execute_StoredProcedure("UmpAssignReportSetToRole", parameters);
            }

            catch (Exception ex)
            {
                // On an exception, the error code is logged and Failed is returned.
                dbResult = (int)parameters[parameters.Count - 1].Value;

                Log.Error(String.Format("Assigning report set to roles, with error code:{0}, message:{1}", dbResult.ToString(), ex.Message));
                return EDBResult.Failed;
            }

            dbResult = (int)parameters[parameters.Count - 1].Value;

            return GetDBResult(dbResult, EDBResult.Failed);

        }

        /// <summary>
        /// Follows the same steps as AssignReportSetsToRoles, but every failure path, validation
        /// included, returns InvaildReportSet instead of Failed.
        /// </summary>
        public EDBResult UnassignReportSetsFromRoles(int[] roleIds, int[] reportSetIds)
        {
            if (!IsValidReportSetIds(roleIds))
            {
                Log.Error("Unexpected empty role ids while removing report set from role");
                return EDBResult.InvaildReportSet;
            }

            if (!IsValidReportSetIds(reportSetIds))
            {
                Log.Error("Unexpected empty report set ids while removing report set from role");
                return EDBResult.InvaildReportSet;
            }
            List<SqlParameter> parameters = new List<SqlParameter>();
            DataTable roleIdTable = GetDBIds(roleIds);
            DataTable repIdTable = GetDBIds(reportSetIds);
            int error_code = 0;
            parameters.AddInputParameter("@reportSetIds", SqlDbType.Structured, repIdTable);
            parameters.AddInputParameter("@roleIds", SqlDbType.Structured, roleIdTable);
            parameters.AddOutputParameter("@error_code", SqlDbType.Int, error_code);
            Log.Info("Deleting report set from role");

            int dbResult;
            try
            {
                this.Execute_StoredProcedure("UmpUnAssignReportSetFromRole", parameters);
            }

            catch (Exception ex)
            {
                // On an exception, the error code is logged and InvaildReportSet is returned.
                dbResult = (int)parameters[parameters.Count - 1].Value;

                Log.Error(String.Format("Unassign report set from roleId, with error code:{0}, message:{1}", dbResult.ToString(), ex.Message));
                return EDBResult.InvaildReportSet;
            }

            dbResult = (int)parameters[parameters.Count - 1].Value;

            return GetDBResult(dbResult, EDBResult.InvaildReportSet);

        }

        public List<ZRoleEntity> GetZRolesAssignedToUser(int userId)
        {
             List<SqlParameter> parameters = new List<SqlParameter>();

             // The user id is the only filter, and the matching roles come back as a list.
             parameters.AddInputParameter("@user_id", SqlDbType.Int, userId);

             return this.Execute_GetList("UmpGetAllRolesAssingedToUser", parameters);
        }
    }
}
