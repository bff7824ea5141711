/*
 * Reads custom report definitions from zcustomreports, by name or by id, building an item from the
 * report times, its query criteria set and one column per TBrCustomReportAttribute name. A missing
 * report raises an exception, another query lists the ids of exported reports, and the update
 * hooks inherited from TBrSqlDbo are refused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AlvaNix.Common;
using AlvaNix.BrData;
using System.Data.SqlClient;
using log4net;

namespace AlvaNix.BrDbo
{
	public partial class TBrCustomReportDbo : TBrSqlDbo, IBrCustomReportDbo
	{
		/// <summary>
		/// Resolves the name to report_id, throwing when no row matches, and passes the id to the
		/// overload below while this query is still open.
		/// </summary>
		public IBrCustomReportItem GetCustomReport(string reportName)
		{
			using (var query = WaitSqlQuery())
			{
				TSQLPackage package = new TSQLPackage("select report_id from zcustomreports where reportname = @reportname");
				package.AddParameter("@reportname", reportName);
				query.Execute(package);
				if (query.EOF)
					throw new Exception( string.Format("TBrCustomReportDbo.GetCustomReport: report {0} not in database", reportName));
				int nInteger = query.FieldByName("report_id").AsNullableInteger(0).Value;

				return GetCustomReport(nInteger);
			}
		}

		public IBrCustomReportItem GetCustomReport(int reportId)
		{
			IBrCustomReportItem retVal = null;

			// Builds ",Name1,Name2" from the TBrCustomReportAttribute names, so each enum member
			// must match a zcustomreports column; with members A and B the select list becomes
			// "reportstartdatetime,reportenddatetime,A,B".
			string extraColumns = Enum.GetNames(typeof(TBrCustomReportAttribute)).Aggregate<string, StringBuilder>(new StringBuilder(string.Empty), (sb, name) => sb.Append(",").Append(name)).ToString();

			using (var query = WaitSqlQuery())
			{
				TSQLPackage package = new TSQLPackage(
					"select reportstartdatetime,reportenddatetime" +   extraColumns +
					" from zcustomreports cr where cr.report_id = @reportId");
				package.AddParameter("@reportId", reportId);

				query.Execute(package);
				if (query.EOF)
					throw new Exception("TBrCustomReportDbo.GetCustomReport: report not in database.");

				// A null criteria set id reads as 0 before being passed to ReadQueryCriteria.
				int nQCSID = query.FieldByName("querycriteriaset_id").AsNullableInteger(0).Value;

				// No default is given, so .Value throws InvalidOperationException if either report
				// time is null.
				DateTime dtStartDateTime = query.FieldByName("reportstartdatetime").AsNullableDateTime().Value; // DB has not time zone
				DateTime dtEndDateTime = query.FieldByName("reportenddatetime").AsNullableDateTime().Value;

				retVal = new TBrCustomReportItem(reportId);
				retVal.Criteria = TBrQueryCriteriaDbo.GetQueryCriteriaDbo().ReadQueryCriteria(nQCSID);

				// read the report attribute values
				foreach (TBrCustomReportAttribute attrName in Enum.GetValues(typeof(TBrCustomReportAttribute)))
				{
					// Each attribute comes from the column of the same name: null stays null, the
					// Boolean branch stores "Yes" or "No", and anything else is stored as its
					// string.
					string sFieldName = attrName.ToString();
					IBrField attrObj = query.FieldByName(sFieldName);
					TypeCode typeCode = attrName.GetTypeCode();
                    if (attrObj.IsNull)
                    {
                        retVal.Attributes.SetAttributeValue(attrName, null);
                    }
					else if (typeCode == TypeCode.Boolean)
					{
						retVal.Attributes.SetAttributeValue(attrName, attrObj.AsNullableBoolean(false).Value ? "Yes" : "No");
					}
					else
					{
						retVal.Attributes.SetAttributeValue(attrName, attrObj.AsString());
					}
				}
				retVal.GetReportTimeZone();
			}

			return retVal;
		}

		/// <summary>
		/// Ids of the reports exported to a file (export type other than disabled), by name.
		/// </summary>
		public List<int> GetExportedReportIds()
		{
			// The filter compares exporttype with the name of TExportType.disabled; no matching
			// rows give an empty list.
			List<int> reportIds = new List<int>();
			using (var query = WaitSqlQuery())
			{
				TSQLPackage package = new TSQLPackage("select report_id from zcustomreports where exporttype <> @disabled order by reportname");
				package.AddParameter("@disabled", TExportType.disabled.ToString());
				query.Execute(package);
				while (!query.EOF)
				{
					reportIds.Add(query.FieldByName("report_id").AsNullableInteger(0).Value);
					query.Next();
				}
			}
			return reportIds;
		}

        /// <summary>
        /// Each call returns a new instance.
        /// </summary>
        public static IBrCustomReportDbo GetCustomReportDbo()
        {
            return new TBrCustomReportDbo();
        }

        /// <summary>
        /// Both update hooks throw NotSupportedException, so callers must not invoke them on this
        /// class.
        /// </summary>
        public override void RequestUpdate()
        {
            throw new NotSupportedException();
        }

        public override bool WaitUpdate()
        {
            throw new NotSupportedException();
        }
    }
}
