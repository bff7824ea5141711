/*
 * Exposes static dashboard operations that pass through to DAL singletons and add the business
 * rules on top: resolving which dashboard is the default for a user, refusing some deletions, and
 * building or saving a dashboard together with its report tiles. Reading goes through
 * GetDashboardCustomizationDTO, which joins the dashboard row, its report rows, saved-report
 * names, storage flags, access type, default flags and an edit permission.
 * SetDashboardCustomization validates the input and writes the dashboard, its reports and its
 * default settings inside one DbHelper.RunTransaction call. It then reloads the saved dashboard
 * through GetDashboardCustomizationDTO, so a save returns the same shape a read does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL;
using Entities;
using Entities.Group;

namespace BLL
{
    public class DashboardCustomizationBLL
    {
        /// <summary>
        /// RemoveDashboardCustomization does not count dashboards whose DashboardSettingsId is at
        /// or below this value as other dashboards, so those alone never allow a deletion.
        /// </summary>
        public const int IdDashboardMaxAfterCleanInstallation = 2;

        public static List<DashboardCustomization> GetAllDashboardsCustomization(string sid, string rolename)
        {
            return DashboardCustomizationDAL.Instance.GetAllDashboardsCustomization(sid, rolename);
        }

        public static List<DashboardCustomization> GetAllDashboardsCustomizationWithNoFilter()
        {
            return DashboardCustomizationDAL.Instance.GetAllDashboardsCustomizationWithNoFilter();
        }


        /// <summary>
        /// The user's own default row wins over a row with null user_id, and if neither exists the
        /// default is null; e.g. rows {user 5 -&gt; dashboard 7, null -&gt; dashboard 3} give user
        /// 5 dashboard 7 and user 6 dashboard 3.
        /// </summary>
        public static Entities.Dashboards.DashboardListResponse GetAllDashboardsCustomizationWithDefaultDefinition(string sid, string rolename)
        {
            var dashboardListResponse = new Entities.Dashboards.DashboardListResponse();
            int idWebUser = DAL.UserDAL.Instance.GetUserBySid(sid).ID;

            // This must run before the list is fetched so that a dashboard created here already
            // appears in Dashboards.
            dashboardListResponse.IsFirstDashboardCreated = CreateDefaultDashboardIfThereIsNoDashboardAtAll(sid, rolename);
            dashboardListResponse.Dashboards = GetAllDashboardsCustomization(sid, rolename);
            var dashboardsDefault = GetDashboardCustomizationDefault();

            // If several default rows match, FirstOrDefault takes the first one in the order the
            // DAL returned them.
            var userHaveADefault = dashboardsDefault.Where(t => t.user_id == idWebUser).FirstOrDefault();

            if (userHaveADefault != null)
            {
                dashboardListResponse.IdDashboardDefault = userHaveADefault.dashboardsettings_id;
            }
            else
            {
                var everyoneHasADefault = dashboardsDefault.Where(t => t.user_id == null).FirstOrDefault();
                if (everyoneHasADefault != null)
                {
                    dashboardListResponse.IdDashboardDefault = everyoneHasADefault.dashboardsettings_id;
                }
                else
                {
                    dashboardListResponse.IdDashboardDefault = null;
                }
            }

            return dashboardListResponse;
        }

        /// <summary>
        /// The returned flag is what GetAllDashboardsCustomizationWithDefaultDefinition reports as
        /// IsFirstDashboardCreated.
        /// </summary>
        public static bool CreateDefaultDashboardIfThereIsNoDashboardAtAll(string sid, string rolename)
        {
            return DashboardCustomizationDAL.Instance.CreateDefaultDashboardIfThereIsNoDashboardAtAll(sid, rolename);
        }

        /// <summary>
        /// Deletion is allowed only if some other dashboard with an id above
        /// IdDashboardMaxAfterCleanInstallation remains; e.g. with ids {1, 2, 5}, removing 5 is
        /// refused, while removing 1 deletes it because 5 remains. On deletion the response is
        /// returned as constructed.
        /// </summary>
        public static ResponseDefault RemoveDashboardCustomization(int id)
        {
            var response = new ResponseDefault();

            var dashboardsInDB = GetAllDashboardsCustomizationWithNoFilter();

            // The check runs over the unfiltered list, so dashboards belonging to any user or role
            // count as other dashboards.
            bool haveOtherDashBoards = dashboardsInDB.Where(t => t.DashboardSettingsId > IdDashboardMaxAfterCleanInstallation && t.DashboardSettingsId != id).Count() > 0;


            if (haveOtherDashBoards == false)
            {
                var oneWithIdMatched = dashboardsInDB.Where(t => t.DashboardSettingsId == id).First();

                response.Success = false;
                response.Message = "This dashboard cannot be deleted until you create your own custom dashboard.";

                return response;
            }
            else
            {
                DashboardCustomizationDAL.Instance.DeleteUserDashboardsCustomizationByid(id);
            }

            return response;
        }

        /// <summary>
        /// Each report row becomes a DashboardReportDTO named after its saved report. The access
        /// type and the everyone/me default flags are then derived, and CanEdit is set from the
        /// owner's group. Sid and Rolename are cleared before returning.
        /// </summary>
        public static Entities.Dashboards.DashboardDTO GetDashboardCustomizationDTO(string sid, int id, List<Entities.Dashboards.ReportTypeDTO> reportTypes = null)
        {
            var dto = new Entities.Dashboards.DashboardDTO();

            var loggedUser = DAL.UserDAL.Instance.GetUserBySid(sid);
            var loggedUserId = loggedUser.ID;

            var dashboardsDefault = GetDashboardCustomizationDefault();

            dto.Dashboard = DashboardCustomizationDAL.Instance.GetDashboardCustomizationById(id);

            var reports = DAL.DashboardCustomizationReportDAL.Instance.GetDashboardCustomizationReportsList(id);

            // Maps SavedReportId to its report type's IsStorageReport; if an id appears under
            // several types, the last one assigned wins. When reportTypes is null the map stays
            // empty and IsStorageReport keeps its default.
            var storageReports = new Dictionary<int, bool>();
            if (reportTypes != null)
            {
                foreach (var reportType in reportTypes)
                {
                    var isStorageReport = reportType.IsStorageReport;
                    foreach (var report in reportType.SavedReports)
                    {
                        storageReports[report.SavedReportId] = isStorageReport;
                    }
                }
            }

            foreach (var reportItem in reports)
            {
                var itemDTO = new Entities.Dashboards.DashboardReportDTO();

                if (reportItem.PreferredWidth.HasValue)
                {
                    itemDTO.PreferredWidth = reportItem.PreferredWidth.Value;
                }

                if (reportItem.PreferredHeight.HasValue)
                {
                    itemDTO.PreferredHeight = reportItem.PreferredHeight.Value;
                }
                itemDTO.SavedreportId = reportItem.SavedReportId;
                // SetDashboardCustomization stores TileControl with ToString, so the name is
                // expected to hold an integer; Int32.Parse throws FormatException otherwise.
                itemDTO.TileControl = Int32.Parse(reportItem.TileControlName);
                itemDTO.TileNum = reportItem.TileNumber;

                // One saved-report lookup runs per tile; a missing saved report leaves Name and
                // Description as empty strings.
                var savedreport = DAL.ReportDAL.SavedReportDAL.Instance.GetSavedReportJustById(reportItem.SavedReportId);
                var name = "";
                var description = "";

                if (savedreport != null)
                {
                    name = savedreport.savedreport_name ?? "";
                    description = savedreport.savedreport_description ?? "";
                    //Saved reports may have prefixed name "number^name"
                    if (name.IndexOf("^") != -1)
                        name = name.Substring(name.IndexOf("^") + 1);
                }

                itemDTO.Name = name;
                itemDTO.Description = description ?? "";

                if (storageReports.TryGetValue(reportItem.SavedReportId, out bool isStorageReport))
                {
                    itemDTO.IsStorageReport = isStorageReport;
                }

                dto.Reports.Add(itemDTO);
            }

            // The null-conditional operators pass nulls to GetAccessType when no dashboard row was
            // found for the id.
            var accessType = new Entities.Dashboards.DashboardAccessTypeBLL().GetAccessType(dto.Dashboard?.user_id, dto.Dashboard?.rolename);
            dto.AccessType = accessType.ToString();

            var dashboardCustomizationDefaultId = dashboardsDefault.Where(t => t.user_id == null).FirstOrDefault();

            // DefaultForEveryone is assigned only when a default row with null user_id exists;
            // otherwise it keeps the DTO's initial value.
            if (dashboardCustomizationDefaultId != null)
            {
                dto.DefaultForEveryone = dashboardCustomizationDefaultId.dashboardsettings_id == id;
            }

            // Takes the logged user's own default row,
            // and the result decides DefaultForMe.
            dashboardCustomizationDefaultId = dashboardsDefault.Where(t => t.user_id == loggedUserId).FirstOrDefault();

            // Likewise, DefaultForMe is left at its initial value when the logged user has no
            // default row of their own.
            if (dashboardCustomizationDefaultId != null)
            {
                dto.DefaultForMe = dashboardCustomizationDefaultId.dashboardsettings_id == id;
            }


            // Editing is allowed when there is no owner or the owner is the logged user. Otherwise
            // it is allowed only if the owner's Group equals the logged user's. An owner missing
            // from the user list yields a null Group in the comparison.
            dto.CanEdit = true;
            if (dto.Dashboard?.user_id_owner != null && dto.Dashboard.user_id_owner != loggedUserId)
            {
                var userOwner = DAL.UserDAL.Instance.GetUserList().Where(t => t.ID == dto.Dashboard.user_id_owner.Value).FirstOrDefault();
                dto.CanEdit = (userOwner?.Group == loggedUser?.Group);
            }

            // The reloaded DTO in SetDashboardCustomization sets these back, so only plain reads
            // return them empty.
            dto.Sid = null;
            dto.Rolename = null;

            return dto;
        }

        /// <summary>
        /// The optional transaction lets SetDashboardCustomization write the defaults inside its
        /// own transaction.
        /// </summary>
        public static void SetDashboardDefault(string sid, string rolename, int idDashboard, bool defaultForMe, bool defaultForEveryone, System.Data.SqlClient.SqlTransaction tx = null)
        {
            DAL.DashboardCustomizationDefaultDAL.Instance.SetDashboardDefault(sid, rolename, idDashboard, defaultForMe, defaultForEveryone, tx);
        }

        public static List<DashboardCustomizationDefault> GetDashboardCustomizationDefault()
        {
            return DAL.DashboardCustomizationDefaultDAL.Instance.GetDashboardCustomizationDefault();
        }

        /// <summary>
        /// Steps run in order: require Sid and Rolename, reject a name used by another dashboard,
        /// fill a missing owner, resolve the access structure, then write everything in one
        /// transaction and reload the result.
        /// </summary>
        public static Entities.Dashboards.SetDashboardCustomizationResponse SetDashboardCustomization(Entities.Dashboards.DashboardDTO dashboardDTO, List<Entities.Dashboards.ReportTypeDTO> reportTypes)
        {
            var response = new Entities.Dashboards.SetDashboardCustomizationResponse();
            int idDashboardCustomization = 0;
            // The type is matched by comparing the stored string with the enum member's name.
            var isDashboardDynamicZone = (dashboardDTO.Dashboard.type_dashboard == Entities.Enums.EnumDashboardCustomizationTypeDashboard.ZONES_DYNAMIC_DEFINITION.ToString());

            if (String.IsNullOrEmpty(dashboardDTO.Sid) || String.IsNullOrEmpty(dashboardDTO.Rolename))
            {
                response.Success = false;
                response.Message = "Sid and Rolename are required";
                return response;
            }

            //LE-7394 Prevent saving of dashboards with already taken names system wide.
            var existingDashboards = DashboardCustomizationDAL.Instance.GetDashboardCustomizationSearch(null, dashboardDTO.Dashboard.DashboardName);
            // A match on the dashboard's own id is allowed, so saving dashboard 8 named "Ops"
            // passes when only 8 has that name, but fails if dashboard 9 also has it.
            if (existingDashboards.Count > 0)
            {
                var otherDashboards = existingDashboards.Where(t => t.DashboardSettingsId != dashboardDTO.Dashboard.DashboardSettingsId).ToList();
                if (otherDashboards.Count > 0)
                {
                    response.Success = false;
                    response.Message = "There is a already a dashboard with this name '" + dashboardDTO.Dashboard.DashboardName + "'";
                    return response;
                }
            }

            var loggedUser = DAL.UserDAL.Instance.GetUserBySid(dashboardDTO.Sid);
            // A dashboard without an owner is given the logged user as owner, so GetValueOrDefault
            // below gets a real id for it.
            if (dashboardDTO.Dashboard.user_id_owner == null)
            {
                dashboardDTO.Dashboard.user_id_owner = loggedUser.ID;
            }
            Entities.Dashboards.DashboardAccessTypeStructure accessTypeStructure = new Entities.Dashboards.DashboardAccessTypeBLL().GetAccessTypeStructure(dashboardDTO.AccessType, loggedUser.ID, dashboardDTO.Rolename);

            // Every write below receives the same trans object, so the dashboard, its reports and
            // its default settings are written as one unit.
            DAL.DbHelper.RunTransaction(trans =>
            {
                // The id returned here, not the one in the DTO, is what the report writes, the
                // default setting and the final reload use.
                idDashboardCustomization = DAL.DashboardCustomizationDAL.Instance.SetDashboardCustomization(dashboardDTO.Dashboard, accessTypeStructure.user_id, accessTypeStructure.rolename, dashboardDTO.Dashboard.user_id_owner.GetValueOrDefault(), dashboardDTO.Dashboard.type_dashboard, dashboardDTO.Dashboard.zonetype_id, trans);
                // Deleting all existing rows and then inserting replaces the whole tile set, so
                // tiles absent from the DTO are dropped.
                DAL.DashboardCustomizationReportDAL.Instance.DeleteDashboardCustomizationReports(idDashboardCustomization, trans);

                foreach (var dashboardReportDTO in dashboardDTO.Reports)
                {
                    Entities.DashboardCustomizationReport report;

                    // On a dynamic-zones dashboard, reports without a "Zones" criterion are
                    // skipped without any message.
                    if (isDashboardDynamicZone)
                    {
                        var hasZones = BLL.Reports.ReportBLL.HasCriteriaBySavedReportId(dashboardReportDTO.SavedreportId, "Zones");

                        if (hasZones == false)
                        {
                            continue;
                        }
                    }
                    // TileNumber is a byte, and this check runs before the cast; without it a
                    // TileNum of 256 would be stored as 0.
                    if (dashboardReportDTO.TileNum > byte.MaxValue)
                    {
                        throw new Exception(String.Format("TileNum cannot be higher than {0}", byte.MaxValue));
                    }

                    report = new Entities.DashboardCustomizationReport();
                    report.PreferredWidth = dashboardReportDTO.PreferredWidth;
                    report.PreferredHeight = dashboardReportDTO.PreferredHeight;
                    report.TileNumber = (Byte)dashboardReportDTO.TileNum;
                    report.TileControlName = dashboardReportDTO.TileControl.ToString();
                    report.DashboardsettingsId = idDashboardCustomization;
                    report.SavedReportId = dashboardReportDTO.SavedreportId;
                    report.ReportDerivedTypeId = 0;

                    DAL.DashboardCustomizationReportDAL.Instance.InsertDashboardCustomizationReport(report, trans);
                }

                // Defaults are written inside the same transaction as the dashboard they point to.
                SetDashboardDefault(dashboardDTO.Sid, dashboardDTO.Rolename, idDashboardCustomization, dashboardDTO.DefaultForMe, dashboardDTO.DefaultForEveryone, trans);
            }, null);


            // The saved dashboard is reloaded from the database, and reportTypes is passed so
            // IsStorageReport is filled; Sid and Rolename are then copied back from the request.
            var dashboardDTOResponse = GetDashboardCustomizationDTO(dashboardDTO.Sid, idDashboardCustomization, reportTypes);
            dashboardDTOResponse.Sid = dashboardDTO.Sid;
            dashboardDTOResponse.Rolename = dashboardDTO.Rolename;
            response.dashboardDTO = dashboardDTOResponse;
            return response;
        }


    }
}
