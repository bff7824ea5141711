using AlvaNix.BrData;
using AlvaNix.BrGlobals;
using AlvaNix.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace AlvaNix.BrDbo
{
    public class TBrSharedReportDbo : TBrSqlDbo, IBrSharedReportDbo
    {
        #region Methods

        /// <summary>
        /// Returns the shared report with the passed shared report id.
        /// </summary>
        /// <param name="nSharedReportId">Id of required shared report.</param>
        /// <returns></returns>
        public IBrCustomReportItem GetSharedReport(Int32 nSharedReportId)
        {
            Int32? nReportId = 0;

            IBrCustomReportItem sharedReport = null;

            using (var qryOriginalReport = WaitSqlQuery())
            {
                qryOriginalReport.SQLPackage = new TSQLPackage(@"select report_id from zsharedreport where sharedreport_id = @nSharedReportId");
                qryOriginalReport.SQLPackage.AddParameter("@nSharedReportId", nSharedReportId);

                // When no share row matches, the scalar is null and the method returns null.
                nReportId = qryOriginalReport.ExecuteAsScalar<Int32?>();
            }

            if (nReportId.HasValue)
            {
                // The source report is loaded first, and its criteria are then overwritten by the
                // share's stored overrides.
                IBrCustomReportItem originalCustomReport = TBrCustomReportDbo.GetCustomReportDbo().GetCustomReport(nReportId.Value);

                sharedReport = GetSharedReport(originalCustomReport, nSharedReportId);
            }

            return sharedReport;
        }

        /// <summary>
        /// Returns the passed shared report with the the criteria overridden
        /// using the shared report's overriden criteria.
        /// </summary>
        /// <param name="originalCustomReport">The original criteria that will be overridden.</param>
        /// <param name="nSharedReportId">Id of the shared report whose parameters override the original report's parameters.</param>
        /// <remarks>
        /// Note the override of the criteria is not filtered for just those
        /// ids that exist i.e. you can insert overriding values that do not
        /// exist.
        /// </remarks>
        /// <returns>Original Custom Report with its criteria overriden by the shared report parameters.</returns>
        public IBrCustomReportItem GetSharedReport(IBrCustomReportItem originalCustomReport, Int32 nSharedReportId)
        {
            IBrCustomReportItem sharedReport = originalCustomReport;

            // The passed report is modified in place, so the returned item is the same instance as
            // the argument.
            OverrideCustomReport(originalCustomReport, nSharedReportId);

            return sharedReport;
        }

        /// <summary>
        /// Returns a list of shared report ids associated with the custom
        /// report id.
        /// </summary>
        /// <param name="nCustomReportId">The id of the original criteria report that will be overridden.</param>
        /// <param name="nMaxDays">The number of days into the past to limit the returned query to. If set to zero, all days will be returned.</param>
        public List<Int32> GetSharedReportIds(Int32 nCustomReportId, Int32 nMaxDays)
        {
            List<Int32> lstSharedReportItems = new List<int>();

            System.Text.StringBuilder sb = new System.Text.StringBuilder(string.Empty);

            sb.Append("select sharedreport_id ");
            sb.Append("from zsharedreport ");
            sb.Append("where report_id = @nCustomReportId");

            // A zero or negative nMaxDays applies no date limit.
            if (nMaxDays > 0)
            {
                // The day count is negated inside DATEADD, so only shares accessed within the last
                // nMaxDays days from the current UTC time match.
                sb.Append(" and lastaccessdatetime > DATEADD( d,-@nMaxDays,GETUTCDATE())");
            }

            // Newest access first, so callers get the most recently used shares at the start of
            // the list.
            sb.Append(" order by lastaccessdatetime desc");

            using (var qrySharedReport = WaitSqlQuery())
            {
                qrySharedReport.SQLPackage = new TSQLPackage(sb.ToString());
                qrySharedReport.SQLPackage.AddParameter("@nCustomReportId", nCustomReportId);

                // The parameter is added only when the SQL text references it. This condition must
                // stay in step with the one that builds the query.
                if (nMaxDays > 0)
                {
                    qrySharedReport.SQLPackage.AddParameter("@nMaxDays", nMaxDays);
                }

                qrySharedReport.Execute();

                while (!qrySharedReport.EOF)
                {
                    // Rows whose id does not parse as an integer are skipped rather than failing
                    // the whole list.
                    Int32? nSharedReportId = qrySharedReport.FieldByName("sharedreport_id").AsString().ToNullableInteger();

                    if (nSharedReportId.HasValue)
                    {
                        lstSharedReportItems.Add(nSharedReportId.Value);
                    }
                    qrySharedReport.Next();
                }

                qrySharedReport.Close();
            }

            return lstSharedReportItems;
        }

        /// <summary>
        /// The e-mail address of the web user the shared report was made for; empty when there is
        /// none.
        /// </summary>
        public string GetSharedReportViewerAddress(Int32 sharedReportId)
        {
            using (var query = WaitSqlQuery())
            {
                query.SQLPackage = new TSQLPackage(@"select u.useremail from zsharedreport sr join zwebusers u on sr.user_id = u.user_id where sr.sharedreport_id = @nSharedReportId");
                query.SQLPackage.AddParameter("@nSharedReportId", sharedReportId);
                query.Execute();
                return query.EOF ? string.Empty : query.FieldByName("useremail").AsString(string.Empty) ?? string.Empty;
            }
        }

        /// <summary>
        /// Return a new instance of TBrSharedReportDbo;
        /// </summary>
        /// <returns>Shared Report Database Object</returns>
        public static IBrSharedReportDbo GetSharedReportDbo()
        {
            return new TBrSharedReportDbo();
        }

        /// <summary>
        /// Overrides the passed criteria with the criteria in zsharedreportparam
        /// with the given sharedreport_id.
        /// </summary>
        /// <param name="criteria">Criteria to be overridden.</param>
        /// <param name="nSharedReportId">Shared Report id whose overridden criteria will be used.</param>
        private void OverrideCriteria(IBrScalarQueryCriteriaData criteria, Int32 nSharedReportId, TQualifierType qualifierType)
        {
            using (var qryOverrideCriteria = WaitSqlQuery())
            {
                qryOverrideCriteria.SQLPackage = new TSQLPackage(@"select paramvalue from zsharedreportparam where sharedreport_id = @nSharedReportId");
                qryOverrideCriteria.SQLPackage.AddParameter("@nSharedReportId", nSharedReportId);

                qryOverrideCriteria.Execute();

                List<Int32> lstNewQualifiers = new List<int>();

                while (!qryOverrideCriteria.EOF)
                {
                    // Values that do not parse as integers are skipped. Ids are not checked
                    // against existing qualifiers.
                    Int32? nQualifierId = qryOverrideCriteria.FieldByName("paramvalue").AsString().ToNullableInteger();

                    if (nQualifierId.HasValue)
                    {
                        lstNewQualifiers.Add(nQualifierId.Value);
                    }
                    qryOverrideCriteria.Next();
                }

                qryOverrideCriteria.Close();

                // The existing criterion is deleted before the add so the shared values replace
                // the saved selection rather than merge with it.
                criteria.DeleteCriteria(BrQualifierTypeData.ConvertToCriteriaCode(qualifierType));

                // If no row holds an integer, the criterion is re-added with an empty list rather
                // than left as saved.
                criteria.AddCriteria(BrQualifierTypeData.ConvertToCriteriaCode(qualifierType), string.Join(",", lstNewQualifiers), false);
            }
        }

        /// <summary>
        /// Overrides the report parameters in the passed report with the parameters
        /// in zsharedreportparam with the given sharedreport_id.
        /// </summary>
        /// <param name="customReport">Report to be overridden.</param>
        /// <param name="nSharedReportId">Shared Report id whose overridden parameters will be used.</param>
        private void OverrideCustomReport(IBrCustomReportItem customReport, Int32 nSharedReportId)
        {
            using (var qryOverrideCriteria = WaitSqlQuery())
            {
                qryOverrideCriteria.SQLPackage = new TSQLPackage(
                @"select sr.reportstartdatetime,sr.reportenddatetime,sr.daterangetype,sr.description,cr.reportqualifiertype_id from zsharedreport "+
                @"  sr join zcustomreports "+
                @" cr on sr.report_id = cr.report_id where sharedreport_id = @nSharedReportId");
                qryOverrideCriteria.SQLPackage.AddParameter("@nSharedReportId", nSharedReportId);

                qryOverrideCriteria.Execute();

                // The qualifier type comes from the source custom report, not from the share, and
                // selects which criteria code the overrides replace.
                TQualifierType qualifierType = qryOverrideCriteria.FieldByName("reportqualifiertype_id").GetValue<TQualifierType>(TQualifierType.none);

                // When the qualifier type is none, no date, name or qualifier override is applied
                // and the report is returned as saved.
                if (qualifierType != TQualifierType.none)
                {
                    // Dates are overridden only when the report already carries a ReportToDate
                    // criterion. Otherwise its date criteria are left as saved.
                    if (customReport.Criteria.HasValue(TBrQueryCriteriaCode.ReportToDate))
                    {
                        DateTime dtCriteriaReportStartDate = qryOverrideCriteria.FieldByName("reportstartdatetime").AsDateTime();
                        DateTime dtCriteriaReportEndDate   = qryOverrideCriteria.FieldByName("reportenddatetime").AsDateTime();

                        if (customReport.Attributes.GetAttributeValue<TDateRangeType>(TBrCustomReportAttribute.daterangetype) == TDateRangeType.drFloating)
                        {
                            // use the new report to date and work backwards
                            DateTime newReportEndDate = customReport.Criteria.GetValue(TBrQueryCriteriaCode.ReportToDate).ConvertValue<string, DateTime>(dtCriteriaReportEndDate);
                            // A floating range keeps the saved span and moves it to end on the
                            // report's current ReportToDate. For example, saved 1 Jan to 31 Jan is
                            // a 30-day span, so a new end of 15 Mar gives a start of 13 Feb.
                            DateTime newReportStartDate = newReportEndDate - (dtCriteriaReportEndDate - dtCriteriaReportStartDate);

                            // Only the start date is written here, because the end date already in
                            // the criteria stays as the anchor. The "o" round-trip format keeps
                            // the full time and the DateTimeKind.
                            customReport.Criteria.AddCriteria(TBrQueryCriteriaCode.ReportFromDate, newReportStartDate.ToString("o"), false);
                        }
                        else
                        {
                            // Non-floating reports take the saved start and end dates as a fixed
                            // range.
                            customReport.Criteria.ReadDatesIntoCriteria(dtCriteriaReportStartDate, dtCriteriaReportEndDate, TDateRangeType.drFixed, false,null);
                        }
                    }

                    customReport.Attributes.SetAttributeValue(TBrCustomReportAttribute.reportname, qryOverrideCriteria.FieldByName("description").AsString());
                    // This runs only after the date and name overrides, and only for a known
                    // qualifier type.
                    OverrideCriteria(customReport.Criteria, nSharedReportId,qualifierType);
                }
            }
        }

        /// <summary>
        /// This does not apply to a SQL database because it is always up to date.
        /// </summary>
        public override void RequestUpdate()
        {
            // Updates are never requested for the SQL store, so any call throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Only applies to XML files.
        /// </summary>
        /// <returns></returns>
        public override bool WaitUpdate()
        {
            // There is never an update to wait for on the SQL store, so any call throws.
            throw new NotSupportedException();
        }

        #endregion
    }
}
