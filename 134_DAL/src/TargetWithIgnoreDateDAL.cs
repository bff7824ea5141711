/*
 * Reads targets with their ignore dates through a criteria-driven stored procedure, and saves
 * ignore dates for many assets inside one transaction. The save reuses one command, calling
 * UmpSaveTargetIgnoreDate once for each dictionary entry. The first non-success code rolls
 * everything back and is returned, and a commit happens only when every call succeeded. Instance
 * creates the object on first access and keeps it in the inherited _instance field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common;
using Common.Enums;
using Entities;

namespace DAL
{
    public class TargetWithIgnoreDateDAL : ItemDAO<TargetWithIgnoreDate, TargetWithIgnoreDateMaterializator>
    {
        #region Singleton

        protected TargetWithIgnoreDateDAL()
        {
        }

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

        #endregion

        public List<TargetWithIgnoreDate> GetTargetsByClientIds(Dictionary<string, QueryCriteriaItem> criteria)
        {
            var ret = new List<TargetWithIgnoreDate>();

            var conn = DbHelper.GetConnection(calledFrom: nameof(GetTargetsByClientIds));

            try
            {
                using (var dr = DAL.ReportDAL.CriteriaMetadataDAL.Instance.ExecuteStoredProcWithCriteria(conn, "UmpGetTargetsWithIgnoreDates", "", criteria))
                {
                    ret = Execute_GetList(dr);
                }
            }
            finally
            {
                conn.Close();
            }

            return ret;
        }

        public EDBResult SaveIgnoreDateForTargets(Dictionary<int, DateTime?> assetDates)
        {
            // Starts as Failure, so an empty dictionary runs no calls, commits nothing and returns
            // Failure.
            EDBResult res = EDBResult.Failure;

            SqlConnection conn = DbHelper.GetConnection(calledFrom: nameof(SaveIgnoreDateForTargets));

            var cmd = DbHelper.CreateSqlCommand(conn, "UmpSaveTargetIgnoreDate", null);
            conn.Open();
            try
            {
                cmd.Transaction = cmd.Connection.BeginTransaction();
                foreach (var assetId in assetDates.Keys)
                {
                    cmd.Parameters.AddWithValue("@asset_id", assetId);
                    // A null date is sent as DBNull.
                    cmd.Parameters.AddWithValue("@ignore_until", (object)assetDates[assetId] ?? DBNull.Value);
                    // The output is added last so the code can be read at Count - 1 after
                    // execution.
                    cmd.Parameters.AddWithValue("@error_code", 0).Direction = ParameterDirection.Output;

                    cmd.ExecuteNonQuery();

                    res = (EDBResult)cmd.Parameters[cmd.Parameters.Count - 1].Value;

                    // On a non-success code, the transaction is rolled back, the loop stops, and
                    // that code is returned to the caller.
                    if (res != EDBResult.Success)
                    {
                        cmd.Transaction.Rollback();
                        break;
                    }
                    // Clearing lets the next entry add the same three parameter names again
                    // without duplicates.
                    cmd.Parameters.Clear();
                }
                if (res == EDBResult.Success)
                {
                    cmd.Transaction.Commit();
                }

            }
            catch
            {
                // Any exception becomes Failure. Errors from the rollback attempt are swallowed,
                // so Failure is still returned.
                res = EDBResult.Failure;
                try
                {
                    cmd.Transaction.Rollback();
                }
                catch { }
            }
            finally
            {
                // The connection is closed on every path, including after a commit or rollback.
                cmd.Connection.Close();
            }

            return res;
        }
    }
}
