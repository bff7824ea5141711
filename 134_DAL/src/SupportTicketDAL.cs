/*
 * Saves and loads support tickets through two stored procedures and hands out one shared instance
 * from a nested creator class. Save sends the ticket id as an input-output parameter in first
 * position, followed by the fields from CreateInsertUpdateParameters. It returns whatever id the
 * procedure writes back into that first parameter. GetSupportTicketById passes one id and returns
 * what Execute_Get maps from the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common;
using Entities;

namespace DAL
{
    public sealed class SupportTicketDAL : ItemDAO<SupportTicket, SupportTicketMaterializator>
    {
        #region Singleton

        #region Constructor

        private SupportTicketDAL()
        {
        }


        private class SupportTicketDALCreator
        {
            internal static readonly SupportTicketDAL instance = new SupportTicketDAL();

            /// <summary>
            /// An empty static constructor prevents beforefieldinit, so the instance is built only
            /// when the creator class is first used.
            /// </summary>
            static SupportTicketDALCreator()
            {
            }
        }

        #endregion

        public static SupportTicketDAL Instance => SupportTicketDALCreator.instance;

        #endregion

        #region Public Support TIcket Procs

        public int Save(SupportTicket supportTicket)
        {
            var parameters = new List<SqlParameter>();

            // Input-output so the procedure can write an id back. It is placed first so Save can
            // read the result from parameters[0].
            parameters.AddInputOutputParameter("@supportticket_id", SqlDbType.Int, supportTicket.Id);

            CreateInsertUpdateParameters(supportTicket, parameters);

            Log.Info($"Saving Support Ticket , the Email Bloc subject is: {supportTicket.Subject}");
            Execute_StoredProcedure("SaveSupportTicket", parameters);
            // If the procedure leaves the parameter as DBNull, this unboxing cast throws
            // InvalidCastException.
            return (int) parameters[0].Value;
        }

        public SupportTicket GetSupportTicketById(int supportTicketId)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@supportTicketId", SqlDbType.Int, supportTicketId);

            SupportTicket item = Execute_Get("GetSupportTicketById", parameters);

            return item;
        }

        #endregion

        /// <summary>
        /// Adds input and output parameters to the <paramref name="parameters"/>
        /// that are needed to create insert or update parameters.
        /// </summary>
        private static void CreateInsertUpdateParameters(SupportTicket item, List<SqlParameter> parameters)
        {
            // Unlike the SOCKS server helper, no error-code output is appended, so Save has no
            // result code to inspect.
            parameters.AddInputParameter("@supportTicketNumber", SqlDbType.VarChar, item.SupportTicketNumber);
            parameters.AddInputParameter("@supportTicketLink", SqlDbType.VarChar, item.SupportTicketLink);
            parameters.AddInputParameter("@subject", SqlDbType.NVarChar, item.Subject);
            // These three are sent as TinyInt, so their values must fit in 0 to 255.
            parameters.AddInputParameter("@issueType", SqlDbType.TinyInt, item.IssueType);
            parameters.AddInputParameter("@issueSeverity", SqlDbType.TinyInt, item.IssueSeverity);
            parameters.AddInputParameter("@issueStatus", SqlDbType.TinyInt, item.IssueStatus);
            parameters.AddInputParameter("@issueDateTime", SqlDbType.DateTime, item.IssueDateTime);
            parameters.AddInputParameter("@description", SqlDbType.NVarChar, item.Description);
            parameters.AddInputParameter("@supportUserName", SqlDbType.VarChar, item.SupportUserName);
            parameters.AddInputParameter("@fileList", SqlDbType.VarChar, item.FileList);
            parameters.AddInputParameter("@userSid", SqlDbType.VarChar, item.UserSid);
        }
    }
}
