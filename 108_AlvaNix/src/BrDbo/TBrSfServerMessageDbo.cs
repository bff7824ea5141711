/*
 * Loads one server's message log rows for a date range into a TBrSfServerMessages object, which
 * becomes this object's result. SetQueryCriteria must run first, because it stores the criteria
 * set and pulls out the server id, always-green mask and date bounds. WaitUpdate later reads those
 * fields. WaitUpdate checks the fields, works out the start time, then calls
 * ReadServerMessageRecords, which runs the SQL and adds each row as a message. Failures end up as
 * a TBrError through SetError, not as an exception to the caller.
 */
using AlvaNix.BrData;
using AlvaNix.BrGlobals;
using AlvaNix.Common;
using System;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace AlvaNix.BrDbo
{
	/**
	 * Dbo class to manage SF details
	 */
	public class TBrSfServerMessageDbo : TBrSqlDbo
	{
		//TBrSfServerMessageDbo
		/**
		 * Other fields
		 */
		private int mv_nServerId;
		private int mv_nAlwaysGreenMask;
		private string mv_strFromDate;
		private string mv_strToDate;
		private IBrQueryCriteriaSet mv_brQueryCriteria;

		//Escape a value for use inside a quoted SQL literal
		private static string EscapeSqlString(string strValue)
		{
			// The date strings are placed inside quoted SQL literals, so each single quote is
			// doubled; for example O'x becomes O''x, and null becomes an empty literal.
			return (strValue ?? string.Empty).Replace("'", "''");
		}

		//Read the SF details
		/**
		* Read the server messages 
		*/
		private bool ReadServerMessageRecords(TBrSfServerMessages theData)
		{
			bool fSuccess = false;
			IBrQuery brQuery = GetLastSqlQuery();
			//Quit if abort
			if (IsStopping())
			{
				// This throw happens before the try, so it reaches WaitUpdate's general catch,
				// which records it as an Unexpected error.
				throw new Exception("Aborting due to stop request");
			}
			try
			{
				//Build the query
				brQuery.SQL = string.Empty;
				// The from bound is inclusive and the to bound is exclusive. Argument {3} is a
				// suffix from the helper that picks which messagedatetime column is selected,
				// filtered and sorted on. The read loop must build the same column name. Rows with
				// equal times are ordered by messageordinal.
				brQuery.SQL = brQuery.SQL + string.Format("SELECT messagedatetime{3},errorset,errorcount,proprietaryerrorcode,messagetext " +
														  "FROM servermessagelog WITH(NOLOCK) " +
														  "WHERE server_id={0} AND '{1}'<=messagedatetime{3} AND messagedatetime{3}<'{2}' " +
														  "ORDER by messagedatetime{3},messageordinal",
														  mv_nServerId, EscapeSqlString(mv_strFromDate), EscapeSqlString(mv_strToDate), TBrSfDetailDboHelper.GetLocalServerTimeString(mv_brQueryCriteria));

				//Execute the query
				brQuery.Execute();

				int nCnt = 0;
				int nErrCnt = 0;
				// Reading stops at the end of the rows, on a stop request, or once more than 2000
				// rows with a nonzero errorset have been added, which means after the 2001st such
				// row.
				while (!(brQuery.EOF || IsStopping() || nErrCnt > 2000))
				{
					// Progress is reported on rows 0, 100, 200 and so on, not on every row.
					if (nCnt % 100 == 0)
					{
						SynchronizeProgress("Reading message records...");
					}
					//Read the message
					int nErrorSet = brQuery.FieldByName("errorset").AsInteger();
					IBcTimeZone tz = mv_brQueryCriteria.GetValue(TBrQueryCriteriaCode.TimeZone).ToTimeZone();
					// The stored time is read as UTC and converted into the time zone chosen in
					// the criteria.
					theData.AddMessage(tz.ConvertTimeFromUtc(brQuery.FieldByName("messagedatetime" + TBrSfDetailDboHelper.GetLocalServerTimeString(mv_brQueryCriteria)).AsDateTime()),
										nErrorSet,
										brQuery.FieldByName("errorcount").AsInteger(),
										brQuery.FieldByName("proprietaryerrorcode").AsString().TrimEnd(),
										brQuery.FieldByName("messagetext").AsString().TrimEnd());
					if (nErrorSet != 0)
					{
						nErrCnt++;
					}
					nCnt++;
					brQuery.Next();
				}
				brQuery.Close();
				fSuccess = true;
			}
			catch (OleDbException ex)
			{
				SetError(new TBrError(TBrErrorCodes.Query, string.Format("{0}: SQL error {1}:\r\n{2}", GetType().Name, "Reading message records...", ex.Message)));
			}
			catch (SqlException ex)
			{
				SetError(new TBrError(TBrErrorCodes.Query, string.Format("{0}: SQL error {1}:\r\n{2}", GetType().Name, "Reading message records...", ex.Message)));
			}
			catch (Exception ex)
			{
				//Unexpected error
				SetError(new TBrError(TBrErrorCodes.Unexpected, ex.Message));
			}
			return fSuccess;
		}

		//SetQueryCriteria
		public override void SetQueryCriteria(IBrQueryCriteriaSet brQueryCriteria)
		{
			mv_brQueryCriteria = brQueryCriteria;
			// -1 marks a missing server id, and WaitUpdate rejects it; 0 as the mask is used when
			// no mask is given.
			mv_nServerId = -1;
			mv_nAlwaysGreenMask = 0;
			if (brQueryCriteria.HasValue(TBrQueryCriteriaCode.BackupServerId))
			{
				mv_nServerId = brQueryCriteria.GetValue(TBrQueryCriteriaCode.BackupServerId).ToInteger(0);
			}
			if (brQueryCriteria.HasValue(TBrQueryCriteriaCode.SfAlwaysGreenMask))
			{
				mv_nAlwaysGreenMask = brQueryCriteria.GetValue(TBrQueryCriteriaCode.SfAlwaysGreenMask).ToInteger(0);
			}
			if (brQueryCriteria.HasValue(TBrQueryCriteriaCode.ReportFromDate))
			{
				mv_strFromDate = brQueryCriteria.GetValue(TBrQueryCriteriaCode.ReportFromDate);
				// The to-date is read only together with the from-date; WaitUpdate checks only the
				// from-date.
				mv_strToDate = brQueryCriteria.GetValue(TBrQueryCriteriaCode.ReportToDate);
			}
		}

		//WaitUpdate
		/**
		 * Do the query after the dialog has shown
		 * 
		 * @return	true on success, false on failure
		 */
		public override bool WaitUpdate()
		{
			bool fSuccess = false;
			IBrQuery brQuery = WaitSqlQuery();
			try
			{
				if (mv_nServerId == -1)
				{
					throw new TBrException("BrSfDetailsDbo: No backup or server id specified.");
				}
				if (string.IsNullOrEmpty(mv_strFromDate))
				{
					throw new TBrException("BrSfDetailsDbo: No date range specified.");
				}
				//Create the helper class
				TBrSfServerMessages brData = new TBrSfServerMessages();
				IBcTimeZone tz = mv_brQueryCriteria.GetValue(TBrQueryCriteriaCode.TimeZone).ToTimeZone();
				// The start time is parsed as UTC. It is shifted into the chosen zone only when
				// that zone's id differs from the backup server's zone.
				DateTime dtFrom = mv_strFromDate.ToDateTime(DateTimeKind.Utc).Value;
				if (BrGlobalVariables.TimeZones.GetTimeZoneByName(mv_brQueryCriteria.GetValue(TBrQueryCriteriaCode.TimeZone)).TimeZoneInfo.Id != TBcTimeZones.GetInstance().BackupServer.TimeZoneInfo.Id)
				{
					dtFrom = tz.ConvertTimeFromUtc(mv_strFromDate.ToDateTime(DateTimeKind.Utc).Value);
				}
				brData.SetMessageInfo(mv_nServerId, mv_nAlwaysGreenMask, dtFrom);
				fSuccess = ReadServerMessageRecords(brData);
				if (fSuccess)
				{
					//Return the final data
					SetResult(brData);
				}
			}
			catch (SqlException ex)
			{
				SetError(new TBrError(TBrErrorCodes.Query, string.Format("{0}: SQL error {1}:\r\n{2}", GetType().Name, "Retrieving server parameters...", ex.Message)));
			}
			catch (Exception ex)
			{
				// An exception raised after a successful read does not overwrite the success with
				// an error.
				if (!fSuccess)
				{
					//Unexpected error
					SetError(new TBrError(TBrErrorCodes.Unexpected, ex.Message));
				}
			}
			finally
			{
				//Close the query if open
				brQuery.Close();
			}
			return fSuccess;
		}
	}
}
