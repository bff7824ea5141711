/*
 * Persists and reads emailing schedules through stored procedures, reached through one lazily
 * created instance. Each method builds a list of SQL parameters from its arguments and runs one
 * named procedure through the inherited execute helpers. It then returns nothing, returns the
 * mapped rows, or reads output parameters back. Saving depends on parameter order: the schedule id
 * is the first entry and the error code the last, so both are read back by position after the
 * call. Row mapping for the getters comes from EmailingScheduleMaterializator, which is passed as
 * the second type argument of the base class.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Common;
using Common.Enums;
using Entities;

namespace DAL
{
    public class EmailingScheduleDAL : ItemDAO<EmailingSchedule, EmailingScheduleMaterializator>
    {
        #region Singleton

        /// <summary>
        /// Being protected, this constructor keeps outside code from creating instances, so callers
        /// go through Instance.
        /// </summary>
        protected EmailingScheduleDAL()
        {   
        }
        
        /// <summary>
        /// Creates the object on first access and stores it in the inherited _instance field. Later
        /// reads return that same object, cast back to this type.
        /// </summary>
        public static EmailingScheduleDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new EmailingScheduleDAL();
                }
                return (EmailingScheduleDAL)_instance;
            }
        }

        #endregion

        #region Emailing Schedule DAL Methods

        /// <summary>
        /// Inserts or updates a schedule in one procedure call and returns the procedure's error
        /// code. The schedule id goes in as an input/output parameter so the procedure can hand an
        /// id back. That id is copied onto the passed object only on SUCCESS; on any other code the
        /// object is left unchanged.
        /// </summary>
        public EDBResult SetEmailingSchedule(EmailingSchedule EmailingSchedule)
        {
            List<SqlParameter> parList = new List<SqlParameter>();

            parList.AddInputOutputParameter("@commandobject_id", SqlDbType.Int, EmailingSchedule.CommandObjectId);
            parList.AddInputParameter("@emailedobjectcommandobject_id", SqlDbType.Int, EmailingSchedule.EmailedObjectCommandobjectId);
            parList.AddInputParameter("@schedule_id", SqlDbType.Int, EmailingSchedule.ScheduleId);
            // With ?. a null id collection gives ToIdTable a null array rather than throwing here;
            // the same holds for the emailed object id list below.
            var emailblocIdTable = Utils.ToIdTable(EmailingSchedule.EmailBlocIds?.ToArray());
            parList.AddInputParameter("@emailBlocIds", SqlDbType.Structured, emailblocIdTable);
            var emailedObjectCommandobjectIdTable = Utils.ToIdTable(EmailingSchedule.EmailedObjectCommandobjectIds?.ToArray());
            parList.AddInputParameter("@emailedObjectCommandobjectIds", SqlDbType.Structured, emailedObjectCommandobjectIdTable);
            parList.AddInputParameter("@emailingschedulename", SqlDbType.VarChar, (string)EmailingSchedule.EmailingScheduleName);
            parList.AddInputParameter("@emails", SqlDbType.Text, (string)EmailingSchedule.Emails);
            parList.AddInputParameter("@emailsSubject", SqlDbType.Text, (string)EmailingSchedule.EmailsSubject);
            parList.AddInputParameter("@include_email_bloc_name_in_subject", SqlDbType.Int, EmailingSchedule.IncludeEmailBlocNameInSubject);

            parList.AddInputParameter("@emailsMessage", SqlDbType.Text, (string)EmailingSchedule.EmailsMessage);
            parList.AddInputParameter("@absoluteURI", SqlDbType.VarChar, (string)EmailingSchedule.AbsoluteURI);
            parList.AddInputParameter("@personalization_sid", SqlDbType.VarChar, (string)EmailingSchedule.PersonalizationSid);
            parList.AddInputParameter("@username", SqlDbType.VarChar, (string)EmailingSchedule.UserName);
            parList.AddInputParameter("@filetypes", SqlDbType.VarChar, (string)EmailingSchedule.FileTypes);
            parList.AddInputParameter("@include_criteria", SqlDbType.Bit, EmailingSchedule.IncludeCriteria);
            parList.AddInputParameter("@include_report_description", SqlDbType.Bit, EmailingSchedule.IncludeReportDescription);
            parList.AddInputParameter("@include_report_url", SqlDbType.Bit, EmailingSchedule.IncludeReportURL);
            parList.AddInputParameter("@email_enable", SqlDbType.Int, EmailingSchedule.EmailEnabled);
            parList.AddInputParameter("@export_enable", SqlDbType.Int, EmailingSchedule.ExportEnabled);
            parList.AddInputParameter("@exportprovider_enable", SqlDbType.Int, EmailingSchedule.ExportProviderEnabled);
            parList.AddInputParameter("@jrvcache_enable", SqlDbType.Int, EmailingSchedule.ObladexCacheEnabled);
            parList.AddInputParameter("@uncpath", SqlDbType.VarChar, EmailingSchedule.UNCPath);
            parList.AddInputParameter("@saveoption", SqlDbType.Int, EmailingSchedule.SaveOption);
            parList.AddInputParameter("@altavex_export_enable", SqlDbType.Bit, EmailingSchedule.AltaVexExportEnable);
            parList.AddInputParameter("@altavex_savedreport_id", SqlDbType.Int, EmailingSchedule.AltaVexSavedreportId);
            parList.AddInputParameter("@altavex_csv", SqlDbType.Bit, EmailingSchedule.AltaVexCSV);
            parList.AddInputParameter("@altavex_htm", SqlDbType.Bit, EmailingSchedule.AltaVexHtm);
            parList.AddInputParameter("@zip_files_when_size_over_mb", SqlDbType.Int, EmailingSchedule.ZipFilesWhenSizeOverMB);
            parList.AddInputParameter("@combine_htm_files", SqlDbType.Bit, EmailingSchedule.CombineHtmFiles);
            parList.AddInputParameter("@send_empty_report", SqlDbType.Bit, EmailingSchedule.SendEmptyReport);
            // This must stay the last parameter added, because the result is read from
            // parList[parList.Count - 1] after the call.
            parList.AddOutputParameter("@errorcode", SqlDbType.Int, 0);

            Execute_StoredProcedure("TorrirenUpdateEmailingSchedule", parList);

            EDBResult errorCode = (EDBResult)parList[parList.Count - 1].Value;
            if (errorCode == EDBResult.SUCCESS)
            {
                // parList[0] is @commandobject_id because it was added first above, so reordering
                // the Add calls would copy the wrong value onto the schedule.
                EmailingSchedule.CommandObjectId = (int)parList[0].Value;
            }

            return errorCode;
        }

        public EmailingSchedule GetEmailingSchedule(int commandObjectId)
        {
            List<SqlParameter> pars = new List<SqlParameter>();
            pars.AddInputParameter("@commandobject_id", SqlDbType.Int, commandObjectId);
            var schedule = Execute_Get("TorrirenGetEmailingSchedule", pars);

            return schedule;
        }
        /// <summary>
        /// Keyed by report derived type id, unlike the dashboard and details lists below, which
        /// take a command object id.
        /// </summary>
        public List<EmailingSchedule> GetEmailingScheduleList(int reportDerivedTypeId)
        {
            List<SqlParameter> pars = new List<SqlParameter>();
            pars.AddInputParameter("@reportDerivedTypeId", SqlDbType.Int, reportDerivedTypeId);
            var schedule = Execute_GetList("TorrirenGetEmailingScheduleList", pars);

            return schedule;
        }

        public List<EmailingSchedule> GetDashboardEmailingScheduleList(int commandObjectId)
        {
            List<SqlParameter> pars = new List<SqlParameter>();
            pars.AddInputParameter("@commandObjectId", SqlDbType.Int, commandObjectId);
            var schedule = Execute_GetList("TorrirenGetDashboardEmailingScheduleList", pars);

            return schedule;
        }
        public List<EmailingSchedule> GetEmailingScheduleDetails(int commandObjectId)
        {
            List<SqlParameter> pars = new List<SqlParameter>();
            pars.AddInputParameter("@commandObjectId", SqlDbType.Int, commandObjectId);
            var schedule = Execute_GetList("TorrirenGetEmailingScheduleDetails", pars);

            return schedule;
        }
        /// <summary>
        /// Only the path is sent, with no schedule id, so nothing on this side limits the update to
        /// a single schedule.
        /// </summary>
        public void UpdateDefaultUncPathForSchedule(string uncPath)
        {
            List <SqlParameter> parList = new List<SqlParameter>();
            parList.AddInputParameter("@uncpath", SqlDbType.VarChar, uncPath);
            Execute_StoredProcedure("TorrirenUpdateDefaultUncPathForSchedule", parList);
        }

        public void DeleteEmailingSchedule(int commandobjectId)
        {
            List <SqlParameter> parList = new List<SqlParameter>();
            parList.AddInputParameter("@commandobject_id", SqlDbType.Int, commandobjectId);
            Execute_StoredProcedure("TorrirenDeleteEmailingSchedule", parList);
        }
        /// <summary>
        /// Only hands the id to the queueing procedure; nothing here waits for the run or reports
        /// its result.
        /// </summary>
        public void RunScheduledReport(int commandobjectId)
        {
            List<SqlParameter> parList = new List<SqlParameter>();
            parList.AddInputParameter("@commandobject_id", SqlDbType.Int, commandobjectId);
            Execute_StoredProcedure("TorrirenQueueRequestToRunScheduledReport", parList);
        }

        #endregion
    }


    /// <summary>
    /// Supplies the per-row mapping for EmailingScheduleDAL by reading each row straight into an
    /// EmailingSchedule with ReadObject.
    /// </summary>
    public class EmailingScheduleMaterializator : MaterializatorBase<EmailingSchedule>
    {
        protected override EmailingSchedule ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<EmailingSchedule>();
        }
    }
}
