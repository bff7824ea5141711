/*
 * Static pass-through lookups for report base types: each method forwards to the shared
 * ReportBaseTypeDAL instance to fetch all types, one by integer id, or one by GUID.
 */
using System;
using System.Collections.Generic;
using DAL;
using DAL.ReportDAL;
using Entities.Reports;

namespace BLL.Reports
{
	public class ReportBaseTypeBLL
	{
		public static List<ReportBaseType> GetAllReportBaseTypes()
		{
			return ReportBaseTypeDAL.Instance.GetAllReportBaseTypes();
		}

		public static ReportBaseType GetReportBaseTypeById(int reportBaseTypeId)
		{
			return ReportBaseTypeDAL.Instance.GetReportBaseTypeById(reportBaseTypeId);
		}

		public static ReportBaseType GetReportBaseTypeByGUID(Guid reportGUID)
		{
			return ReportBaseTypeDAL.Instance.GetReportBaseTypeByGUID(reportGUID);
		}
	}
}
