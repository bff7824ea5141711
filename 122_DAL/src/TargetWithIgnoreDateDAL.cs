/*
 * Lists targets with their ignore dates by criteria, and saves new ignore dates for many assets in
 * one transaction. The save reuses one command for UmpSaveTargetIgnoreDate and calls it once per
 * asset. After each call it reads the @error_code output as an EDBResult, and the first
 * non-success rolls back and stops the loop.
 */
using System.Collections.Generic;
using Entities;
using System;
using System.Data.SqlClient;
using System.Data;
using DAL.ReportDAL;

namespace DAL
{
	public class TargetWithIgnoreDateDAL : ItemDAO<TargetWithIgnoreDate, TargetWithIgnoreDateMaterializator>
    {
        protected TargetWithIgnoreDateDAL() { }

        public static TargetWithIgnoreDateDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TargetWithIgnoreDateDAL();
                }
                return (TargetWithIgnoreDateDAL)_instance;
            }
        }


		public List<TargetWithIgnoreDate> GetTargetsByClientIds(Dictionary<string, QueryCriteriaItem> criteria)
		{
			List<TargetWithIgnoreDate> res = new List<TargetWithIgnoreDate>();
			using (SqlConnection conn = DbHelper.GetConnection(null, "GetTargetsByClientIds"))
			{
				using (SqlDataReader reader = CriteriaMetadataDAL.Instance.ExecuteStoredProcWithCriteria(
							conn,
							"UmpGetTargetsWithIgnoreDates",
                            "",                
							criteria,
							null,
							null))
				{
					// Rows are materialized while the reader and connection are still open.
					res = this.Execute_GetList(reader);
				}
			}
			return res;
		}

		public Common.Enums.EDBResult SaveIgnoreDateForTargets(Dictionary<int, DateTime?> assetDates)
		{
			// Starting at Error means an empty dictionary returns Error and nothing is committed.
			Common.Enums.EDBResult result = Common.Enums.EDBResult.Error;
			SqlConnection conn = DbHelper.GetConnection(null, "SaveIgnoreDateForTargets");
			SqlCommand cmd = DbHelper.CreateSqlCommand(conn, "UmpSaveTargetIgnoreDate", null);
			cmd.Connection.Open();
			try
			{
				cmd.Transaction = cmd.Connection.BeginTransaction();
				foreach (int assetId in assetDates.Keys)
				{
					cmd.Parameters.AddWithValue("@asset_id", assetId);
					// A null date is sent as DBNull.
					cmd.Parameters.AddWithValue("@ignore_until", (object)assetDates[assetId] ?? DBNull.Value);
					cmd.Parameters.AddWithValue("@error_code", 0).Direction = ParameterDirection.Output;
					cmd.ExecuteNonQuery();
					// The output parameter is the last one added, so Count - 1 reads it.
					result = (Common.Enums.EDBResult)cmd.Parameters[cmd.Parameters.Count - 1].Value;
					if (result != Common.Enums.EDBResult.Success)
					{
						// After a rollback, result is not Success, so the commit below is skipped.
						cmd.Transaction.Rollback();
						break;
					}
					// Clearing the parameters stops the next asset's AddWithValue calls from
					// adding duplicate names.
					cmd.Parameters.Clear();
				}
				if (result == Common.Enums.EDBResult.Success)
				{
					cmd.Transaction.Commit();
				}
			}
			catch
			{
				// Any exception maps to Error. Errors from the rollback attempt are swallowed, for
				// example when the transaction was already rolled back or was never begun.
				result = Common.Enums.EDBResult.Error;
				try
				{
					cmd.Transaction.Rollback();
				}
				catch
				{
				}
			}
			finally
			{
				cmd.Connection.Close();
			}
			return result;
		}

	}
}
