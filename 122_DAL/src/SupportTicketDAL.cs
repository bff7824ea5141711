/*
 * Saves and reads support tickets through stored procedures on one shared instance. Save sends the
 * ticket id as an input-output parameter along with every ticket field, then returns whatever id
 * the procedure leaves in that parameter.
 */
namespace DAL
{
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using Common;
	using Common.Enums;
	using Entities;

	public sealed class SupportTicketDAL : ItemDAO<SupportTicket, SupportTicketMaterializator>
	{
		private static class SupportTicketDALCreator
		{
			internal static readonly SupportTicketDAL instance = new SupportTicketDAL();
		}

		private SupportTicketDAL()
		{
		}

		public static SupportTicketDAL Instance
		{
			get { return SupportTicketDALCreator.instance; }
		}

		public int Save(SupportTicket supportTicket)
		{
			var parameters = new List<SqlParameter>();
			// This must stay at index 0, because the return statement reads parameters[0].Value
			// after the call; the cast throws if the procedure leaves DBNull there.
			parameters.AddInputOutputParameter("@supportticket_id", SqlDbType.Int, supportTicket.Id);
			CreateInsertUpdateParameters(supportTicket, parameters);

            Log.Info("Saving Support Ticket , the Email Bloc subject is: " + supportTicket.Subject);
			Execute_StoredProcedure("SaveSupportTicket", parameters);

			return (int)parameters[0].Value;
		}

		public SupportTicket GetSupportTicketById(int supportTicketId)
		{
			var parameters = new List<SqlParameter>();
			parameters.AddInputParameter("@supportTicketId", SqlDbType.Int, supportTicketId);

			return Execute_Get("GetSupportTicketById", parameters);
		}

		/// <summary>
		/// Supplies every field except the id, which Save adds first as its own parameter.
		/// </summary>
		private static void CreateInsertUpdateParameters(SupportTicket item, List<SqlParameter> parameters)
		{
			parameters.AddInputParameter("@supportTicketNumber", SqlDbType.VarChar, item.SupportTicketNumber);
			parameters.AddInputParameter("@supportTicketLink", SqlDbType.VarChar, item.SupportTicketLink);
			parameters.AddInputParameter("@subject", SqlDbType.NVarChar, item.Subject);
			// Type, severity and status are sent as TinyInt, so their values must lie in 0 to 255.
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
