/*
 * Passes the saved report, the unzoned-clients flag and both security contexts to
 * DashboardChartBLL.GetChartData and returns its chart data string unchanged.
 */
using System.Security.Principal;
using BLL.Dashboard.Charts;
using Common;
using Entities;
using Entities.Reports;

namespace BLL.Dashboard
{
	public class DashboardCustomizationReportDataBLL
	{
		public static string GetReportData(SavedReport savedReport, bool unzonedClientsVisible,
			ReportSecurityContext rsc, WindowsIdentity personalizationSecurityContext)
		{
			string reportData = DashboardChartBLL.GetChartData(savedReport, unzonedClientsVisible, rsc,
				personalizationSecurityContext);
			return reportData;
		}
	}
}
