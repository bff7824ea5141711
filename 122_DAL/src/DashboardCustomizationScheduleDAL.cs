/*
 * Links dashboards to scheduled command objects and manages the email blocs attached to each
 * dashboard, all through stored procedures. Every write runs inside DbHelper.RunTransaction and
 * forwards the caller's optional transaction, so a caller who passes one can group several writes
 * together. Reads return either mapped schedule entities through the inherited list helper or raw
 * DataSets from DbHelper that the caller must read. A shared instance is built on first use.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common;
using Entities;

namespace DAL
{
    public class DashboardCustomizationScheduleDAL :
        ItemDAO<DashboardCustomizationSchedule, DashboardCustomizationScheduleMaterializator>
    {
        protected DashboardCustomizationScheduleDAL()
        {
        }

        public static new DashboardCustomizationScheduleDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new DashboardCustomizationScheduleDAL();
                return (DashboardCustomizationScheduleDAL) _instance;
            }
        }

        /// <summary>
        /// Attaches a dashboard to a command object's schedule, and sends the acting user id and
        /// the email-subject and export flags along with it.
        /// </summary>
        public void AttachDashboardToSchedule(int idDashboard, int commandObjectId, int idUser, bool addEmailBlocNameToTheSubject, bool exportProviderEnabled, SqlTransaction tx = null)
        {
            DbHelper.RunTransaction((trans) =>
            {

                var parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter("@idDashboard", idDashboard));
                parameters.Add(new SqlParameter("@commandobject_id", commandObjectId));
                parameters.Add(new SqlParameter("@idUser", idUser));
                parameters.Add(new SqlParameter("@addEmailBlocNameToTheSubject", addEmailBlocNameToTheSubject));
                parameters.Add(new SqlParameter("@exportProviderEnabled", exportProviderEnabled));

                DbHelper.ExecuteNonQuerySP(trans, "DashboardAttachScheduled", parameters);
            }, tx);
        }

        /// <summary>
        /// Removes a dashboard's schedule information; the dashboard id and the caller's sid are
        /// both sent to the procedure.
        /// </summary>
        public void RemoveDashboardToSchedule(int idDashboard, string sid, SqlTransaction tx = null)
        {
            DbHelper.RunTransaction((trans) =>
            {

                var parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter("@idDashboard", idDashboard));
                parameters.Add(new SqlParameter("@sid", sid));

                DbHelper.ExecuteNonQuerySP(trans, "RemoveDashboardsScheduleInformation", parameters);
            }, tx);
        }

        /// <summary>
        /// Adds one email bloc per call, so attaching several blocs takes one call each.
        /// </summary>
        public void AddEmailBlocs(int idDashboard, int emailbloc_id, SqlTransaction tx = null)
        {
            DbHelper.RunTransaction((trans) =>
            {

                var parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter("@idDashboard", idDashboard));
                parameters.Add(new SqlParameter("@emailbloc_id", emailbloc_id));

                DbHelper.ExecuteNonQuerySP(trans, "DashboardAddEmailBloc", parameters);
            }, tx);
        }

        /// <summary>
        /// Returns the procedure's DataSet without any mapping, so callers read its tables and
        /// columns themselves.
        /// </summary>
        public DataSet GetEmailBlocs(int idDashboard)
        {

            var parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@idDashboard", idDashboard));

            return DbHelper.ExecuteDataSet("DashboardGetEmailBlocs", parameters);
        }

        /// <summary>
        /// Takes only the dashboard id, unlike AddEmailBlocs, which also names a single bloc.
        /// </summary>
        public void RemoveEmailBlocs(int idDashboard, SqlTransaction tx = null)
        {
            DbHelper.RunTransaction((trans) =>
            {

                var parameters = new List<SqlParameter>();
                parameters.Add(new SqlParameter("@idDashboard", idDashboard));

                DbHelper.ExecuteNonQuerySP(trans, "DashboardRemoveEmailBloc", parameters);
            }, tx);
        }


        /// <summary>
        /// The procedure takes no arguments, and each returned row is mapped into a schedule
        /// entity.
        /// </summary>
        public List<DashboardCustomizationSchedule> GetAllDashboardScheduled()
        {
            var parameters = new List<SqlParameter>();
            return Execute_GetList("GetAllDashboardScheduled", parameters);
        }

        
        /// <summary>
        /// Returns a raw DataSet for one command object, without any mapping.
        /// </summary>
        public DataSet GetDashboardScheduleInformationByCommandObjectId(int commandObjectId)
        {
            return DbHelper.ExecuteDataSet("GetDashboardsScheduleInformation", new List<SqlParameter> { new SqlParameter("@commandObjectId", commandObjectId)});
        }
    }
}
