/*
 * Exposes one service contract's operations for rule criteria, rule zones, owners, non-domain
 * users, roles and report sets, plus launchers for maintenance, metrics, client mapping, feedback
 * and ticketing work. Most methods write the caller's UserName to the log and then forward their
 * arguments to a single static business-layer call, returning its result unchanged. Where a
 * PrincipalPermission attribute is present, the role demand is evaluated before the body runs, so
 * a rejected caller causes no logging and no business-layer work. The maintenance, metrics,
 * feedback and ticketing launchers call CheckProductVersion(true) before doing their work, so any
 * exception from it stops the operation. The methods share no fields of their own beyond the
 * UserName used in log lines.
 */
using AppServer.BaseLayer;
using AppServer.DataContracts;
using BLL;
using BLL.Obladex.Role;
using BLL.Obladex.User;
using Common;
using Common.Enums;
using Common.Security;
using DAL;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Runtime.Caching;
using System.Security.Permissions;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace AppServer.ServerLayer
{
    public partial class SelrifenServerService : ISelrifenApplicationServer, IReportData
    {
        #region QueryCriteria
        /// <summary>
        /// The demand checks the thread's current principal: an unauthenticated caller, or one for
        /// whom IsInRole("RuleEditor") is false, gets a SecurityException before the log line or
        /// the delete runs. Every method below with this attribute is guarded the same way, with
        /// the role named in it.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public void DeleteZQueryCriteriaSet(int zqcsId)
        {
            // Logged before the delete, so the entry exists even if ZQueryCriteriaBLL.Delete
            // throws.
            Common.Log.Debug(String.Format("DeleteZQueryCriteria called by {0}", UserName));
            // Returns nothing, so a failed delete reaches the caller only as an exception from the
            // business layer.
            BLL.ZQueryCriteriaBLL.Delete(zqcsId);
        }
        #endregion

        #region RuleCriteria
        /// <summary>
        /// Criteria are a string-keyed dictionary of QueryCriteriaItem, and the dictionary built by
        /// RuleCriteriaBLL.Get is returned to the client without further processing.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public Dictionary<string, Entities.QueryCriteriaItem> GetRuleCriteria(int id)
        {
            Common.Log.Debug(String.Format("GetRuleCriteria called by {0}", UserName));
            return BLL.RuleCriteriaBLL.Get(id);
        }

        /// <summary>
        /// Add is the only RuleCriteria operation that returns a value; Get, Update and Delete all
        /// take an int id instead.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public int AddRuleCriteria(Dictionary<string, Entities.QueryCriteriaItem> criteria)
        {
            Common.Log.Debug(String.Format("AddRuleCriteria called by {0}", UserName));
            return BLL.RuleCriteriaBLL.Add(criteria);
        }
        /// <summary>
        /// Sends the id and the whole dictionary in one call; how keys missing from criteria are
        /// treated is decided inside RuleCriteriaBLL.Update.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public void UpdateRuleCriteria(int id, Dictionary<string, Entities.QueryCriteriaItem> criteria)
        {
            Common.Log.Debug(String.Format("UpdateRuleCriteria called by {0}", UserName));
            BLL.RuleCriteriaBLL.Update(id, criteria);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public void DeleteRuleCriteria(int id)
        {
            Common.Log.Debug(String.Format("DeleteRuleCriteria called by {0}", UserName));
            BLL.RuleCriteriaBLL.Delete(id);
        }

        /// <summary>
        /// Serialises the given dictionary to an XML string through the business layer without
        /// reading stored criteria. It carries no PrincipalPermission attribute, so no role is
        /// demanded for it.
        /// </summary>
        public string CriteriaToXML(Dictionary<string, Entities.QueryCriteriaItem> criteria)
        {
            Common.Log.Debug(String.Format("CriteriaToXML called by {0}", UserName));
            return BLL.RuleCriteriaBLL.CriteriaToXML(criteria);
        }

        #endregion

        #region RuleZone
        /// <summary>
        /// Zones are read, added and deleted by rule. This region offers no per-zone update, and
        /// Delete takes the rule id rather than a zone id.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public List<Entities.RuleZone> GetRuleZones(int ruleId)
        {
            Common.Log.Debug(String.Format("GetRuleZones called by {0}", UserName));
            return BLL.RuleZoneBLL.Get(ruleId);
        }

        /// <summary>
        /// The whole list goes to RuleZoneBLL.Add in one call, and nothing is returned to report
        /// how many zones were stored.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public void AddRuleZones(List<Entities.RuleZone> ruleZones)
        {
            Common.Log.Debug(String.Format("AddRuleZones called by {0}", UserName));
            BLL.RuleZoneBLL.Add(ruleZones);
        }

        /// <summary>
        /// Keyed by ruleId, the same id passed to GetRuleZones.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public void DeleteRuleZones(int ruleId)
        {
            Common.Log.Debug(String.Format("DeleteRuleZones called by {0}", UserName));
            BLL.RuleZoneBLL.Delete(ruleId);
        }
        #endregion

        #region RuleZoneCriteria
        /// <summary>
        /// Zone criteria use the same string-keyed dictionary shape as rule criteria, but they are
        /// addressed by rule id rather than by a criteria id of their own.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public Dictionary<string, Entities.QueryCriteriaItem> GetRuleZoneCriteria(int ruleId)
        {
            Common.Log.Debug(String.Format("GetRuleZoneCriteria called by {0}", UserName));
            return BLL.RuleZoneCriteriaBLL.Get(ruleId);
        }

        /// <summary>
        /// Unlike AddRuleCriteria, this takes the owning rule id and returns nothing, so the caller
        /// already knows the key for later reads and deletes.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public void AddRuleZoneCriteria(int ruleId, System.Collections.Generic.Dictionary<string, Entities.QueryCriteriaItem> criteria)
        {
            Common.Log.Debug(String.Format("AddRuleZoneCriteria called by {0}", UserName));
            BLL.RuleZoneCriteriaBLL.Add(ruleId, criteria);
        }

        /// <summary>
        /// Removes the zone criteria addressed by ruleId, mirroring DeleteRuleZones.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public void DeleteRuleZoneCriteria(int ruleId)
        {
            Common.Log.Debug(String.Format("DeleteRuleZoneCriteria called by {0}", UserName));
            BLL.RuleZoneCriteriaBLL.Delete(ruleId);
        }
        #endregion

        #region Owner
        /// <summary>
        /// Owners are read-only through this service and need only the RuleEditor role.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public List<Entities.Owner> GetOwners()
        {
            Common.Log.Debug(String.Format("GetOwners called by {0}", UserName));
            return BLL.OwnerBLL.GetOwners();
        }
        /// <summary>
        /// Single-owner lookup by id; what comes back for an unknown id is decided by
        /// OwnerBLL.GetOwnerById.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
        public Entities.Owner GetOwnerById(int id)
        {
            Common.Log.Debug(String.Format("GetOwnerById called by {0}", UserName));
            return BLL.OwnerBLL.GetOwnerById(id);
        }

        #endregion

        #region Non-Domain Users

        /// <summary>
        /// Creating a user requires AddUsers and is logged at Info level, as are most user-changing
        /// calls in this region. The EDBResult from ZUserBLL.AddZUser is returned unchanged.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddUsers")]
        public EDBResult AddNonDomainUser(Entities.Group.ZUserEntity nonDomainUser)
        {
            Common.Log.Info(String.Format("AddNonDomainUser called by {0}", UserName));
            return ZUserBLL.AddZUser(nonDomainUser);
        }

        /// <summary>
        /// The lookup methods need the FindUsers role and write no log line. This one looks up by
        /// user name, and the next by numeric user_id.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "FindUsers")]
        public ZUserInfo FindNonDomainUser(string userName)
        {
            return ZUserBLL.GetZUser(userName);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "FindUsers")]
        public ZUserInfo FindNonDomainUserByUserId(int user_id)
        {
            return ZUserBLL.GetZUserById(user_id);
        }

        /// <summary>
        /// Updating reuses the AddUsers role rather than a separate one and returns nothing, unlike
        /// AddNonDomainUser.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddUsers")]
        public void UpdateNonDomainUser(Entities.Group.ZUserEntity nonDomainUser)
        {
            Common.Log.Info(String.Format("UpdateNonDomainUser called by {0}", UserName));
            ZUserBLL.UpdateZUser(nonDomainUser);
        }

        /// <summary>
        /// Both the id and the name are passed to ZUserBLL.DeleteZUser. The name also goes into the
        /// log line, so the entry records which account was targeted as well as who asked.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RemoveUsers")]
        public void DeleteNonDomainUser(int userId, string userName)
        {
            Common.Log.Info(String.Format("DeleteNonDomainUser {0} called by {1}", userName, UserName));
            ZUserBLL.DeleteZUser(userId, userName);
        }

        /// <summary>
        /// Bulk delete by id array under RemoveUsers. Unlike the single delete, it returns the
        /// EDBResult produced by ZUserBLL.DeleteZUsers.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RemoveUsers")]
        public EDBResult DeleteNonDomainUsers(int[] userIds)
        {
            Common.Log.Info(String.Format("DeleteNonDomainUsers called by {0}", UserName));
            return ZUserBLL.DeleteZUsers(userIds);
        }

        /// <summary>
        /// The service caller must already be authenticated and in FindUsers. The int result comes
        /// straight from ZUserBLL.ZUserLogin for the given name and password, and nothing is
        /// logged, so the password never reaches the log.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "FindUsers")]
        public int LoginNonDomainUser(string userName, string password)
        {
            return ZUserBLL.ZUserLogin(userName, password);
        }
        /// <summary>
        /// Role membership changes take one role id and an array of user ids, and they are guarded
        /// by AddUsers for both assigning and unassigning.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddUsers")]
        public EDBResult AssignUsersToRole(int roleId, int[] userIds)
        {
            Common.Log.Info(String.Format("AssignUsersToRole called by {0}", UserName));
            return ZUserBLL.AssignUsersToRole(roleId, userIds);
        }

        /// <summary>
        /// Mirror of AssignUsersToRole with the same arguments and role.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddUsers")]
        public EDBResult UnassignUsersFromRole(int roleId, int[] userIds)
        {
            Common.Log.Info(String.Format("UnassignUsersFromRole called by {0}", UserName));
            return ZUserBLL.UnassignUsersFromRole(roleId, userIds);
        }

        /// <summary>
        /// This is the only user operation guarded by the UpdateUserZoneAssignment role. The
        /// zonesIds array goes whole to ZUserBLL, and the call is logged at Debug rather than Info
        /// level.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "UpdateUserZoneAssignment")]
        public EDBResult UpdateZUserZoneAssignment(int user_id, int[] zonesIds)
        {
            Common.Log.Debug(String.Format("UpdateZUserZoneAssignment called by {0}", UserName));
            return ZUserBLL.UpdateZUserZoneAssignment(user_id, zonesIds);
        }
        #endregion

        #region Non-Domain Role
        /// <summary>
        /// Role reads and edits in this region demand AddUsers. Only deletion demands RemoveUsers.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddUsers")]
        public List<Entities.Group.ZRoleEntity> GetZRoles()
        {
            Common.Log.Debug(String.Format("GetZRoles called by {0}", UserName));
            return ZRoleBLL.GetZRoles();
        }

        /// <summary>
        /// Returns the roles linked to one user id, as ZRoleBLL.GetZRolesAssignedToUser resolves
        /// them.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddUsers")]
        public List<Entities.Group.ZRoleEntity> GetZRolesAssignedToUser(int userId)
        {
            Common.Log.Debug(String.Format("GetZRolesAssignedToUser called by {0}", UserName));
            return ZRoleBLL.GetZRolesAssignedToUser(userId);
        }

        /// <summary>
        /// Add and Update both pass the whole role entity and return the business layer's
        /// EDBResult.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddUsers")]
        public EDBResult AddZRole(Entities.Group.ZRoleEntity zRole)
        {
            Common.Log.Debug(String.Format("AddZRole called by {0}", UserName));
            return ZRoleBLL.AddZRole(zRole);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddUsers")]
        public EDBResult UpdateZRole(Entities.Group.ZRoleEntity zRole)
        {
            Common.Log.Debug(String.Format("UpdateZRole called by {0}", UserName));
            return ZRoleBLL.UpdateZRole(zRole);
        }

        /// <summary>
        /// Despite the singular name, this takes an array of role ids and deletes them all in one
        /// ZRoleBLL call.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RemoveUsers")]
        public EDBResult DeleteZRole(int[] roleIds)
        {
            Common.Log.Debug(String.Format("DeleteZRole called by {0}", UserName));
            return ZRoleBLL.DeleteZRole(roleIds);
        }

        /// <summary>
        /// Both sides are arrays. How role ids and report-set ids are paired, as a cross product or
        /// otherwise, is decided in ZRoleBLL.AssignReportSetsToRoles.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddUsers")]
        public EDBResult AssignReportSetsToRoles(int[] roleIds, int[] reportSetIds)
        {
            Common.Log.Debug(String.Format("AssignReportSetsToRoles called by {0}", UserName));
            return ZRoleBLL.AssignReportSetsToRoles(roleIds, reportSetIds);
        }

        /// <summary>
        /// Reverse of AssignReportSetsToRoles with the same argument order: role ids first, then
        /// report-set ids.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddUsers")]
        public EDBResult UnassignReportSetsFromRoles(int[] roleIds, int[] reportSetIds)
        {
            Common.Log.Debug(String.Format("UnassignReportSetsFromRoles called by {0}", UserName));
            return ZRoleBLL.UnassignReportSetsFromRoles(roleIds, reportSetIds);
        }
        #endregion
        #region Report Sets
        /// <summary>
        /// Report sets follow the same role split as roles: AddUsers for reading, adding, updating
        /// and linking, and RemoveUsers for deleting.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddUsers")]
        public List<Entities.Group.ZReportSetEntity> GetZReportSets()
        {
            Common.Log.Debug(String.Format("GetZReportSets called by {0}", UserName));
            return BLL.Obladex.ReportSet.ZReportSetBLL.GetZReportSets();
        }

        /// <summary>
        /// Lists the report sets linked to a single role id.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddUsers")]
        public List<Entities.Group.ZReportSetEntity> GetZReportSetsAssignedToRole(int roleId)
        {
            Common.Log.Debug(String.Format("GetZReportSetsAssignedToRole called by {0}", UserName));
            return BLL.Obladex.ReportSet.ZReportSetBLL.GetZReportSetsAssignedToRole(roleId);
        }

        /// <summary>
        /// Add and Update take the whole report-set entity and return EDBResult from ZReportSetBLL.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddUsers")]
        public EDBResult AddZReportSet(Entities.Group.ZReportSetEntity zReportSet)
        {
            Common.Log.Debug(String.Format("AddZReportSet called by {0}", UserName));
            return BLL.Obladex.ReportSet.ZReportSetBLL.AddZReportSet(zReportSet);
        }
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddUsers")]
        public EDBResult UpdateZReportSet(Entities.Group.ZReportSetEntity zReportSet)
        {
            Common.Log.Debug(String.Format("UpdateZReportSet called by {0}", UserName));
            return BLL.Obladex.ReportSet.ZReportSetBLL.UpdateZReportSet(zReportSet);
        }

        /// <summary>
        /// Takes an array of ids despite the singular name, so several report sets can be removed
        /// in one call.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RemoveUsers")]
        public EDBResult DeleteZReportSet(int[] reportSetIds)
        {
            Common.Log.Debug(String.Format("DeleteZReportSet called by {0}", UserName));
            return BLL.Obladex.ReportSet.ZReportSetBLL.DeleteZReportSet(reportSetIds);
        }

        /// <summary>
        /// Links saved reports to report sets. Report-set ids come first and saved-report ids
        /// second, the reverse of the role-based methods' ordering of owner and item.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddUsers")]
        public EDBResult AssignSavedReportsToReportSets(int[] reportSetIds, int[] savedReportIds)
        {
            Common.Log.Debug(String.Format("AssignSavedReportsToReportSets called by {0}", UserName));
            return BLL.Obladex.ReportSet.ZReportSetBLL.AssignSavedReportsToReportSets(reportSetIds, savedReportIds);
        }

        /// <summary>
        /// The V54 variant calls a separate ZReportSetBLL method with the same array arguments, so
        /// the two kinds of saved report are linked through different paths.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddUsers")]
        public EDBResult AssignV54SavedReportsToReportSets(int[] reportSetIds, int[] savedReportIds)
        {
            Common.Log.Debug(String.Format("AssignV54SavedReportsToReportSets called by {0}", UserName));
            return BLL.Obladex.ReportSet.ZReportSetBLL.AssignV54SavedReportsToReportSets(reportSetIds, savedReportIds);
        }

        /// <summary>
        /// Unlinks what AssignSavedReportsToReportSets linked, with the same argument order.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddUsers")]
        public EDBResult UnassignSavedReportsFromReportSets(int[] reportSetIds, int[] savedReportIds)
        {
            Common.Log.Debug(String.Format("UnassignSavedReportsFromReportSets called by {0}", UserName));
            return BLL.Obladex.ReportSet.ZReportSetBLL.UnassignSavedReportsFromReportSets(reportSetIds, savedReportIds);
        }

        /// <summary>
        /// Unlinks what AssignV54SavedReportsToReportSets linked.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddUsers")]
        public EDBResult UnassignV54SavedReportsFromReportSets(int[] reportSetIds, int[] savedReportIds)
        {
            Common.Log.Debug(String.Format("UnassignV54SavedReportsFromReportSets called by {0}", UserName));
            return BLL.Obladex.ReportSet.ZReportSetBLL.UnassignV54SavedReportsFromReportSets(reportSetIds, savedReportIds);
        }

        /// <summary>
        /// The log line names AssignSavedReportToQualifier rather than this method, so log searches
        /// for this call should use that text.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddUsers")]
        public EDBResult AssignV54SavedReportToQualifier(int qualifierId, int[] savedReportIds)
        {
            Common.Log.Debug(String.Format("AssignSavedReportToQualifier called by {0}", UserName));
            return BLL.Obladex.ReportSet.ZReportSetBLL.AssignV54SavedReportToQualifier(qualifierId, savedReportIds);
        }

        /// <summary>
        /// The V20 counterpart, taking a single qualifier id and an array of saved-report ids.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddUsers")]
        public EDBResult AssignV20SavedReportToQualifier(int qualifierId, int[] savedReportIds)
        {
            Common.Log.Debug(String.Format("AssignV20SavedReportToQualifier called by {0}", UserName));
            return BLL.Obladex.ReportSet.ZReportSetBLL.AssignV20SavedReportToQualifier(qualifierId, savedReportIds);
        }

        #endregion

        #region Database Maintenance Pruning

        /// <summary>
        /// Carries no role demand. The request id is logged, CheckProductVersion(true) must
        /// complete before the prune is launched, and the int from DbPrune.LaunchDbPrune is
        /// returned as-is.
        /// </summary>
        public int LaunchDbMaintenancePruning(int requestId)
        {
            Common.Log.Debug(String.Format("LaunchDbMaintenancePruning({0}) called by {1}", requestId, UserName));

            this.CheckProductVersion(true);

            return BLL.DbPrune.LaunchDbPrune(requestId);
        }
        #endregion Database Maintenance Pruning

        #region backuplogsummary
        /// <summary>
        /// Same shape as LaunchDbMaintenancePruning: log the request id, check the product version,
        /// then return the int from UpdateLogSummary.LaunchUpdateLogSummary.
        /// </summary>
        public int UpdateBackuplogSummary(int requestId)
        {
            Common.Log.Debug(String.Format("UpdateBackuplogSummary({0}) called by {1}", requestId, UserName));
            this.CheckProductVersion(true);

            return BLL.UpdateLogSummary.LaunchUpdateLogSummary(requestId);
        }
        #endregion

        #region Selrifen metrics maintenance
        /// <summary>
        /// The work is gated on a stored configuration value before anything runs. Only an
        /// exception from the maintenance launch itself is turned into a result code; one from
        /// CheckProductVersion propagates to the caller.
        /// </summary>
        public ERunMetricsResult LaunchSelteNor(int requestId)
        {
            Common.Log.Debug(String.Format("LaunchSelteNor({0}) called by {1}", requestId, UserName));

            bool pmDCSMetricsRollupEnabled;

            // bool.TryParse accepts only "true" or "false", ignoring case and surrounding
            // whitespace. For example, "False" gives PMMetricsDisabled, "TRUE" goes on to run, and
            // "1", "yes", an empty string or null gives GeneralFailure.
            if (bool.TryParse(BLL.ConfigParamBLL.GetConfigParam("PMDCSMetricsRollupEnabled", false), out pmDCSMetricsRollupEnabled))
            {
                // A disabled setting returns before CheckProductVersion, so no version check
                // happens when metrics are turned off.
                if (!pmDCSMetricsRollupEnabled)
                    return ERunMetricsResult.PMMetricsDisabled;
            }
            else
                return ERunMetricsResult.GeneralFailure;

            // Outside the try block, so an exception here is not converted to GeneralFailure and
            // nothing is recorded against requestId.
            this.CheckProductVersion(true);

            try
            {
                // Only the request id is passed on. Any exception is handled below and is not
                // rethrown.
                BLL.ProductMetrics.ProductMetricsMaintenanceBLL.LaunchProductMetricsMaintenance(requestId);
            }
            catch (Exception ex)
            {
                // The text ends with a newline and is used twice: for the error log and for the
                // message stored under the request.
                string message = String.Format("Exception when running LaunchProductMetricsMaintenance with error:" + ex.Message + Environment.NewLine);
                Common.Log.Error(message);
                // Records the failure against requestId so it can be found with the request
                // itself, not only in the server log.
                BLL.ProductMetrics.LogProductMetricsMessageBLL.LogProductMetricsMessage(requestId, message);
                return ERunMetricsResult.GeneralFailure;
            }

            return ERunMetricsResult.Success;
        }
        #endregion

        #region Backup Product Statistics
        /// <summary>
        /// Same gate-then-run shape as LaunchSelteNor, but driven by its own configuration key and
        /// calling the statistics rollup instead.
        /// </summary>
        public ERunMetricsResult LaunchBackupProductStatisticsRollup(int requestId)
        {
            Common.Log.Debug(String.Format("LaunchBackupProductStatisticsRollup({0}) called by {1}", requestId, UserName));

            bool pmBackupProductStatisticsRollupEnabled;

            // As above, an unparsable or missing value gives GeneralFailure, "false" gives
            // PMMetricsDisabled, and "true" goes on to run.
            if (bool.TryParse(BLL.ConfigParamBLL.GetConfigParam("PMBackupProductStatisticsRollupEnabled", false), out pmBackupProductStatisticsRollupEnabled))
            {
                if (!pmBackupProductStatisticsRollupEnabled)
                    return ERunMetricsResult.PMMetricsDisabled;
            }
            else
                return ERunMetricsResult.GeneralFailure;

            // This check runs after the configuration gate and outside the try, so its exceptions
            // reach the caller unchanged.
            this.CheckProductVersion(true);

            try
            {
                BLL.ProductMetrics.ProductMetricsMaintenanceBLL.LaunchBackupProductStatisticsRollup(requestId);
            }
            catch (Exception ex)
            {
                // The message names LaunchBackupProductStatisticsRollup so it can be told apart
                // from the metrics maintenance failure in the same log.
                string message = String.Format("Exception when running LaunchBackupProductStatisticsRollup with error:" + ex.Message + Environment.NewLine);
                Common.Log.Error(message);
                BLL.ProductMetrics.LogProductMetricsMessageBLL.LogProductMetricsMessage(requestId, message);
                return ERunMetricsResult.GeneralFailure;
            }

            return ERunMetricsResult.Success;
        }
        #endregion

        #region CMDB/Selrifen mapping
        /// <summary>
        /// requestId appears only in the log line. CmdbClientMappingBLL.MapClients takes no
        /// arguments, and its int result is returned unchanged.
        /// </summary>
        public int LaunchCmdbClientMapping(int requestId)
        {
            Common.Log.Debug(String.Format("LaunchCmdbClientMapping({0}) called by {1}", requestId, UserName));

            CheckProductVersion(true);

            return CmdbClientMappingBLL.MapClients();
        }

        /// <summary>
        /// Mapping queries carry no role demand or version check; they log the caller and return
        /// arrays built by CmdbClientMappingBLL.
        /// </summary>
        public Entities.CmdbPartialClient[] GetCurrentMappedCmdbClients(int client_id)
        {
            Common.Log.Debug(String.Format("GetCurrentMappedCmdbClients called by {0}", UserName));

            return CmdbClientMappingBLL.GetCurrentMappedCmdbClients(client_id);
        }

        /// <summary>
        /// Reverse lookup of GetCurrentMappedCmdbClients, keyed by a CMDB client id.
        /// </summary>
        public Entities.SelrifenPartialClient[] GetCurrentMappedSelrifenClients(int cmdb_client_id)
        {
            Common.Log.Debug(String.Format("GetCurrentMappedSelrifenClients called by {0}", UserName));
            return CmdbClientMappingBLL.GetCurrentMappedSelrifenClients(cmdb_client_id);
        }


        /// <summary>
        /// Takes a Selrifen-side client_id and returns CMDB clients by the criteria
        /// CmdbClientMappingBLL applies to that name.
        /// </summary>
        public Entities.CmdbPartialClient[] GetCmdbClientsNotMappedToSelrifenClientAndUnmapped(int client_id)
        {
            Common.Log.Debug(String.Format("GetCmdbClientsNotMappedToSelrifenClientAndUnmapped called by {0}", UserName));

            return CmdbClientMappingBLL.GetCmdbClientsNotMappedToSelrifenClientAndUnmapped(client_id);
        }

        /// <summary>
        /// Logs under the name GetAllUnmappedSelrifenClients, so log searches for this call should
        /// use that text.
        /// </summary>
        public Entities.SelrifenPartialClient[] GetSelrifenClientsNotMappedToCmdbClientAndUnmapped(int client_id)
        {
            Common.Log.Debug(String.Format("GetAllUnmappedSelrifenClients called by {0}", UserName));

            return CmdbClientMappingBLL.GetSelrifenClientsNotMappedToCmdbClientAndUnmapped(client_id);
        }

        /// <summary>
        /// The id array and the single id go straight to the business layer, and which side of the
        /// mapping each belongs to is set there. Nothing is returned, so failures show up only as
        /// exceptions.
        /// </summary>
        public void SetCmdbToSelrifenClientMapping(int[] clientIds, int clientId)
        {
            Common.Log.Debug(String.Format("SetCmdbToSelrifenClientMapping called by {0}", UserName));


            CmdbClientMappingBLL.SetCmdbToSelrifenClientMapping(clientIds, clientId);
        }

        /// <summary>
        /// Counterpart of SetCmdbToSelrifenClientMapping, with the same parameter shape.
        /// </summary>
        public void SetSelrifenToCmdbClientMapping(int[] clientIds, int clientId)
        {
            Common.Log.Debug(String.Format("SetSelrifenToCmdbClientMapping called by {0}", UserName));

            CmdbClientMappingBLL.SetSelrifenToCmdbClientMapping(clientIds, clientId);
        }

        /// <summary>
        /// Ignore and Restore take the same client ids and report GUID string, making them a
        /// matched pair of operations.
        /// </summary>
        public void IgnoreClientMappings(int[] clientIds, string reportGuid)
        {
            Common.Log.Debug(String.Format("IgnoreClientMappings called by {0}", UserName));

            CmdbClientMappingBLL.IgnoreClientMappings(clientIds, reportGuid);
        }

        public void RestoreClientMappings(int[] clientIds, string reportGuid)
        {
            Common.Log.Debug(String.Format("RestoreClientMappings called by {0}", UserName));

            CmdbClientMappingBLL.RestoreClientMappings(clientIds, reportGuid);
        }

        /// <summary>
        /// forceCancel is written to the log together with the caller, and the EDBResult from
        /// CmdbClientMappingBLL is returned unchanged.
        /// </summary>
        public EDBResult CancelClientMappingTask(bool forceCancel)
        {
            Common.Log.Debug(String.Format("CancelClientMappingTask({0}) called by {1}", forceCancel, UserName));

            return CmdbClientMappingBLL.CancelClientMappingTask(forceCancel);
        }
        #endregion

        #region Product Orientation

        /// <summary>
        /// The user SID comes from the client as an argument, not from the caller's identity, and
        /// it appears in the Info log before the version check.
        /// </summary>
        public bool CanRequestFeedback(string userSId)
        {
            Common.Log.Info(String.Format("CanRequestFeedback({0}) called by {1}", userSId, UserName));

            CheckProductVersion(true);
            return BLL.ProductMetrics.UserFeedbackBLL.CanRequestFeedback(userSId);
        }

        /// <summary>
        /// delayNextPrompt is passed through to UserFeedbackBLL along with the SID, after the
        /// version check.
        /// </summary>
        public void UserDismissedFeedback(string userSId, bool delayNextPrompt)
        {
            Common.Log.Info(String.Format("UserDismissedFeedback({0}, {1}) called by {2}", userSId, delayNextPrompt, UserName));

            CheckProductVersion(true);
            BLL.ProductMetrics.UserFeedbackBLL.UserDismissedFeedback(userSId, delayNextPrompt);
        }

        /// <summary>
        /// The score and the free-text feedback are both written into the Info log line along with
        /// the SID and delay flag, before being stored.
        /// </summary>
        public void UserProvidedFeedback(string userSId, int score, string feedback, bool delayNextPrompt)
        {
            Common.Log.Info(String.Format("UserProvidedFeedback({0}, {1}, {2}, {3}) called by {4}", userSId, score, feedback, delayNextPrompt, UserName));

            CheckProductVersion(true);
            BLL.ProductMetrics.UserFeedbackBLL.UserProvidedFeedback(userSId, score, feedback, delayNextPrompt);
        }

        /// <summary>
        /// Logs and forwards the name of the report that was open when help was clicked.
        /// </summary>
        public void LogHelpButtonClick(string currentReport)
        {
            Common.Log.Info(String.Format("LogHelpButtonClick({0}) called by {1}", currentReport, UserName));

            CheckProductVersion(true);
            BLL.ProductMetrics.UserFeedbackBLL.LogHelpButtonClick(currentReport);
        }

        #endregion
        #region TicketingInstanceApiConnection

        /// <summary>
        /// The log line reads SnowInstance.InstanceName before anything else runs, so a null
        /// SnowInstance throws before the version check. The string result comes from
        /// TicketingIncidentBLL.
        /// </summary>
        public string TestTicketingConnection(Entities.TicketingInstanceApiConnection SnowInstance)
        {
            Common.Log.Debug(String.Format("SNOWInstanceApiConnection({0}) called by {1}",
                                                        SnowInstance.InstanceName, UserName));

            CheckProductVersion(true);
            return BLL.TicketingIncidentBLL.TestTicketingConnection(SnowInstance);
        }
        /// <summary>
        /// Logs under the same SNOWInstanceApiConnection text as TestTicketingConnection, so the
        /// log entries alone do not tell the two calls apart.
        /// </summary>
        public string TestCreateIncident(Entities.TicketingInstanceApiConnection SnowInstance)
        {
            Common.Log.Debug(String.Format("SNOWInstanceApiConnection({0}) called by {1}",
                                                        SnowInstance.InstanceName, UserName));

            CheckProductVersion(true);
            return BLL.TicketingIncidentBLL.TestCreateIncident(SnowInstance);
        }
        /// <summary>
        /// Forwards the static custom field list along with the connection. The instance name is
        /// logged under this method's own name.
        /// </summary>
        public string TestCreateIncidentFromStaticFields(Entities.TicketingInstanceApiConnection SnowInstance, List<Entities.TicketingIncidentCustomField> staticCustomFields)
        {
            Common.Log.Debug(String.Format("TestCreateIncidentFromStaticFields({0}) called by {1}", SnowInstance.InstanceName, UserName));

            CheckProductVersion(true);
            return BLL.TicketingIncidentBLL.TestCreateIncidentFromStaticFields(SnowInstance, staticCustomFields);
        }

        /// <summary>
        /// alertState must be non-null because its AlertConfigId and AlertStateId are both read.
        /// description defaults to an empty string when omitted.
        /// </summary>
        public Entities.TicketingIncident CreateIncident(Entities.TicketingInstanceApiConnection instance, string entityType, Entities.AlertAssetState alertState, string entityName, string description = "")
        {
            Common.Log.Debug(String.Format("CreateIncident() called by {0}", UserName));

            // The version check runs before the alert configuration is loaded.
            CheckProductVersion(true);
            // The incident is the alert's whose state is given: its configuration, state and (no) backup errors.
            Entities.AlertConfig alertConfig = AlertConfigBLL.GetAlertConfigById(alertState.AlertConfigId, CallerIdentity.GetEffectiveUserSid());
            // AlertStateId is passed as its own argument as well as inside alertState, and the
            // configuration was loaded with the caller's effective SID.
            return BLL.TicketingIncidentBLL.CreateIncident(instance, entityType, alertState, entityName, alertConfig, alertState.AlertStateId,
                new List<DAL.AlertCalculationDAL.BackupErrorMessageAndCodeDAL.BackupJobErrorInfo>(), description);
        }

        /// <summary>
        /// Takes only the instance id; whatever updates are pulled are handled inside the business
        /// layer, and nothing is returned.
        /// </summary>
        public void PullAllIncidentUpdateInfo(int instanceId)
        {
            Common.Log.Debug(String.Format("PullAllIncidentUpdateInfo({0}) called by {1}", instanceId, UserName));

            CheckProductVersion(true);
            BLL.TicketingIncidentBLL.PullAllIncidentUpdateInfo(instanceId);
        }

        /// <summary>
        /// Reads one ticketing instance by id after the version check.
        /// </summary>
        public Entities.TicketingInstanceApiConnection GetTicketingInstanceById(int instanceId)
        {
            Common.Log.Debug(String.Format("GetTicketingInstanceById() called by {0}", UserName));

            CheckProductVersion(true);
            return BLL.TicketingIncidentBLL.GetTicketingInstanceById(instanceId);
        }

        /// <summary>
        /// Returns the list built by GetAllActiveTicketingInstances; the filter for active
        /// instances is applied there.
        /// </summary>
        public List<Entities.TicketingInstanceApiConnection> GetAllActiveTicketingInstances()
        {
            Common.Log.Debug(String.Format("GetAllActiveTicketingInstances() called by {0}", UserName));

            CheckProductVersion(true);
            return BLL.TicketingIncidentBLL.GetAllActiveTicketingInstances();
        }

        /// <summary>
        /// From here down the ticketing methods demand the AddServers role and skip
        /// CheckProductVersion, unlike the ticketing methods above.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public Entities.TypeIntegrationTicketingSystem GetTypeIntegrationTicketingSystemById(int typeIntegration_id)
        {
            Common.Log.Debug(String.Format("GetTypeIntegrationTicketingSystemById called by {0}", UserName));

            return BLL.TicketingIncidentBLL.GetTypeIntegrationTicketingSystemById(typeIntegration_id);
        }

        /// <summary>
        /// Lists every integration type known to TicketingIncidentBLL, with no filter argument.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public List<Entities.TypeIntegrationTicketingSystem> GetListTypeIntegrationTicketingSystem()
        {
            Common.Log.Debug(String.Format("GetListTypeIntegrationTicketingSystem called by {0}", UserName));

            return BLL.TicketingIncidentBLL.GetListTypeIntegrationTicketingSystem();
        }

        /// <summary>
        /// The returned int comes from TicketingIncidentBLL.AddTicketingInstance.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public int AddTicketingInstance(Entities.TicketingInstanceApiConnection instance)
        {
            Common.Log.Debug(String.Format("AddTicketingInstance called by {0}", UserName));

            // Unlike the feedback methods, the SID here is taken from the caller's effective
            // identity rather than from an argument, and it is passed along with the instance.
            string userSid = Common.Security.CallerIdentity.GetEffectiveUserSid();

            return BLL.TicketingIncidentBLL.AddTicketingInstance(instance, userSid);
        }

        /// <summary>
        /// Same role and SID handling as AddTicketingInstance.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
        public int UpdateTicketingInstance(Entities.TicketingInstanceApiConnection instance)
        {
            // Logs under the name UpdateSnowInstance, so log searches for this call should use
            // that text.
            Common.Log.Debug(String.Format("UpdateSnowInstance called by {0}", UserName));

            string userSid = Common.Security.CallerIdentity.GetEffectiveUserSid();

            return BLL.TicketingIncidentBLL.UpdateTicketingInstance(instance, userSid);
        }
        #endregion
    }
}
