/*
 * Passes dashboard schedule and email bloc requests straight to the data layer. The writing
 * methods take an optional SqlTransaction, so a caller can run several of them in one transaction,
 * such as attaching a dashboard and adding its email blocs; leaving it out passes null. The read
 * methods take no transaction.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DAL;
using Entities;

namespace BLL
{
	public class DashboardCustomizationScheduleBLL
	{
		public static void AttachDashboardToSchedule(int idDashboard, int commandObjectId, int idUser, bool addEmailBlocNameToTheSubject, bool exportProviderEnabled, SqlTransaction tx = null) =>
			DashboardCustomizationScheduleDAL.Instance.AttachDashboardToSchedule(idDashboard, commandObjectId, idUser, addEmailBlocNameToTheSubject, exportProviderEnabled, tx);

        /// <summary>
        /// Removal is keyed by the dashboard id and a SID string, while attaching takes a numeric
        /// user id.
        /// </summary>
        public static void RemoveDashboardToSchedule(int idDashboard, string sid, SqlTransaction tx = null) =>
            DashboardCustomizationScheduleDAL.Instance.RemoveDashboardToSchedule(idDashboard, sid, tx);

        public static List<DashboardCustomizationSchedule> GetAllDashboardScheduled() =>
			DashboardCustomizationScheduleDAL.Instance.GetAllDashboardScheduled();

		public static DataSet GetDashboardScheduleInformationByCommandObjectId(int commandObjectId) =>
			DashboardCustomizationScheduleDAL.Instance.GetDashboardScheduleInformationByCommandObjectId(commandObjectId);

		public static void AddEmailBlocs(int idDashboard, int emailbloc_id, SqlTransaction tx = null) =>
			DashboardCustomizationScheduleDAL.Instance.AddEmailBlocs(idDashboard, emailbloc_id, tx);

		/// <summary>
		/// Takes only the dashboard id, whereas AddEmailBlocs adds one bloc id per call.
		/// </summary>
		public static void RemoveEmailBlocs(int idDashboard, SqlTransaction tx = null) =>
			DashboardCustomizationScheduleDAL.Instance.RemoveEmailBlocs(idDashboard, tx);

		public static DataSet GetEmailBlocs(int idDashboard) =>
			DashboardCustomizationScheduleDAL.Instance.GetEmailBlocs(idDashboard);
	}
}
