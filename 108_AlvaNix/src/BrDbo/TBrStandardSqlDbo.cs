/*
 * Base for report data objects whose update is one synchronous DoUpdate call. WaitUpdate runs
 * DoUpdate, stores its data through SetResult, and turns exceptions into report errors with a
 * false result. OpenQuery lets derived classes run SQL on a query obtained from WaitSqlQuery and
 * hands back the executed query.
 */
using System;
using AlvaNix.BrData;
using AlvaNix.BrGlobals;

namespace AlvaNix.BrDbo
{
    public abstract class TBrStandardSqlDbo : TBrReportSqlDbo
    {

        #region Values

        protected enum TBrOpenQueryMode
        {
            oqmReadOnly,
            oqmReadBatchWrite
        } // TBrOpenQueryMode

        #endregion

        #region Standard Sql Interface

        #region Abstract Database Queries

        protected abstract IBrWritableData DoUpdate();

        #endregion

        #region Database Queries

        /// <summary>
        /// Wraps raw SQL text in a TSQLPackage and uses the package overload.
        /// </summary>
        protected IBrQuery OpenQuery(String strSQL, TBrOpenQueryMode queryMode = TBrOpenQueryMode.oqmReadOnly)
        {
            return OpenQuery(new TSQLPackage(strSQL), queryMode);
        } // OpenQuery

        protected IBrQuery OpenQuery(TSQLPackage sqlPackage, TBrOpenQueryMode queryMode = TBrOpenQueryMode.oqmReadOnly)
        {
            if (queryMode == TBrOpenQueryMode.oqmReadBatchWrite)
            {
                throw new NotImplementedException();
            } // if
            // If setting the package or running it fails, the query is closed before the exception
            // is rethrown. After a successful Execute the caller owns the open query and must
            // close it.
            var query = WaitSqlQuery();
            try
            {
                query.SQLPackage = sqlPackage;
                query.Execute();
            }
            catch
            {
                query.Close();
                throw;
            } // try/catch
            return query;
        } //OpenQuery

        #endregion

        #region Asynchronous Interface

        public override bool WaitUpdate()
        {
            var bResult = false;
            try
            {
                // Returns true only when both DoUpdate and SetResult finish without throwing.
                var brResult = DoUpdate();
                SetResult(brResult);
                bResult = true;
            }
            catch (TBrException ex)
            {
                // A TBrException is recorded under TooMuchData with its message, and any other
                // exception under Unexpected; neither is rethrown, and false is returned.
                SetReportError(TBrErrorCodes.TooMuchData, ex.Message, null);
            }
            catch (Exception ex)
            {
                SetReportError(TBrErrorCodes.Unexpected, ex.Message, null);
            } //try/catch
            return bResult;
        } // WaitUpdate

        #endregion

        #endregion

    } // class TBrStandardSqlDbo
} // AlvaNix.BrDbo
