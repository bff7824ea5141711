/*
 * Links dashboards to schedules and email blocs, and reads scheduling data back. Each write builds
 * its parameter list inside a lambda run by DbHelper.RunTransaction, forwarding an optional caller
 * transaction. A caller can therefore pair a removal with a new attachment, or replace email
 * blocs, in one transaction. Scheduled dashboards are read as DashboardCustomizationSchedule
 * entities through the inherited Execute_GetList. Email blocs and schedule details come back as
 * raw DataSets from DbHelper.ExecuteDataSet.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DAL
{
    using Common;
    using Common.Enums;
    using DAL.Helpers;
    using Entities;
    using System.Data;

    public class DashboardCustomizationScheduleDAL : DAL.Helpers.ItemDAO<Entities.DashboardCustomizationSchedule, DashboardCustomizationScheduleMaterializator>
    {
        /// <summary>
        /// Constructor de la clase. Se reporta a la clase base ItemDAO.
        /// </summary>
        protected DashboardCustomizationScheduleDAL() : base() { }

        /// <summary>
        /// Setter y getter del singleton.
        /// </summary>
        public new static DashboardCustomizationScheduleDAL Instance
        {
            get
            {
                // The instance is built on the first access and reused afterwards; the cast turns
                // the inherited field back into this type.
                if (_instance == null)
                    _instance = new DashboardCustomizationScheduleDAL();

                return (DashboardCustomizationScheduleDAL)_instance;
            }
        }

        /// <summary>
        /// Attach Dashboard to a Schedule.
        /// </summary>
        /// <param name="tx">Transaction Object</param>
        public void AttachDashboardToSchedule(int idDashboard, int commandObjectId, int idUser, bool addEmailBlocNameToTheSubject, bool exportProviderEnabled, SqlTransaction tx = null)
        {
            // All five values become inputs to DashboardAttachScheduled; the two booleans are sent
            // as bit parameters.
            DbHelper.RunTransaction((trans) =>
            {
                List<SqlParameter> spParameters = new List<SqlParameter>();
                spParameters.Add(new SqlParameter("@idDashboard", idDashboard));
                spParameters.Add(new SqlParameter("@commandobject_id", commandObjectId));
                spParameters.Add(new SqlParameter("@idUser", idUser));
                spParameters.Add(new SqlParameter("@addEmailBlocNameToTheSubject", addEmailBlocNameToTheSubject));
                spParameters.Add(new SqlParameter("@exportProviderEnabled", exportProviderEnabled));
                DbHelper.ExecuteNonQuerySP(trans, "DashboardAttachScheduled", spParameters);
            }, tx);

        }


        /// <summary>
        /// Schedule information is removed by dashboard id together with the user sid.
        /// </summary>
        public void RemoveDashboardToSchedule(int idDashboard, string sid, SqlTransaction tx = null)
        {
            DbHelper.RunTransaction((trans) =>
            {
                List<SqlParameter> spParameters = new List<SqlParameter>();
                spParameters.Add(new SqlParameter("@idDashboard", idDashboard));
                spParameters.Add(new SqlParameter("@sid", sid));
                DbHelper.ExecuteNonQuerySP(trans, "RemoveDashboardsScheduleInformation", spParameters);
            }, tx);
        }

        /// <summary>
        /// Adds one email bloc per call, so attaching several blocs takes one call each. Several
        /// calls can share the caller's tx.
        /// </summary>
        public void AddEmailBlocs(int idDashboard, int emailbloc_id, SqlTransaction tx = null)
        {
            DbHelper.RunTransaction((trans) =>
            {
                List<SqlParameter> spParameters = new List<SqlParameter>();
                spParameters.Add(new SqlParameter("@idDashboard", idDashboard));
                spParameters.Add(new SqlParameter("@emailbloc_id", emailbloc_id));
                DbHelper.ExecuteNonQuerySP(trans, "DashboardAddEmailBloc", spParameters);
            }, tx);

        }

        /// <summary>
        /// Returns the unmapped DataSet, so callers must read the tables and columns themselves.
        /// </summary>
        public DataSet GetEmailBlocs(int idDashboard)
        {
            List<SqlParameter> spParameters = new List<SqlParameter>();
            spParameters.Add(new SqlParameter("@idDashboard", idDashboard));

            return DbHelper.ExecuteDataSet("DashboardGetEmailBlocs", spParameters);
        }

        /// <summary>
        /// Takes only the dashboard id, so it applies to that dashboard's email blocs as a whole
        /// rather than to a single bloc.
        /// </summary>
        public void RemoveEmailBlocs(int idDashboard, SqlTransaction tx = null)
        {
            DbHelper.RunTransaction((trans) =>
            {
                List<SqlParameter> spParameters = new List<SqlParameter>();
                spParameters.Add(new SqlParameter("@idDashboard", idDashboard));
                DbHelper.ExecuteNonQuerySP(trans, "DashboardRemoveEmailBloc", spParameters);
            }, tx);
        }

        /// <summary>
        /// Gets the dashboard that are scheduled
        /// </summary>
        public List<DashboardCustomizationSchedule> GetAllDashboardScheduled()
        {
            List<SqlParameter> listParameters = new List<SqlParameter>();

            // This procedure takes no parameters; each returned row is mapped to an entity by
            // DashboardCustomizationScheduleMaterializator.
            return this.Execute_GetList("GetAllDashboardScheduled", listParameters);
        }

        /// <summary>
        /// Gets the schedule information of the dashboards for the given command object
        /// </summary>
        public DataSet GetDashboardScheduleInformationByCommandObjectId(int commandObjectId)
        {
            // The result is the raw DataSet, keyed by the command object id.
            return DbHelper.ExecuteDataSet("GetDashboardsScheduleInformation", new List<SqlParameter>() { new SqlParameter("@commandObjectId", commandObjectId) });
        }

    }

    public class DashboardCustomizationScheduleMaterializator : DAL.Helpers.MaterializatorBase<Entities.DashboardCustomizationSchedule>
    {
        /// <summary>
        /// Each row is mapped by the adapter's generic ReadObject.
        /// </summary>
        protected override Entities.DashboardCustomizationSchedule ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<Entities.DashboardCustomizationSchedule>();
        }
    }
}
