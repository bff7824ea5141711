/*
 * Maps each report code to the caption shown for that report, falling back to "No Report Caption"
 * for any code without a case here.
 */
namespace AlvaNix.BrGlobals
{
	public class BrReportRegistry
	{
		/// <summary>
		/// The switch is the only source of captions, so a new TBrReportCode member needs its own
		/// case to get one.
		/// </summary>
		public static string GetReportCaption(TBrReportCode nReportCode)
		{
			switch (nReportCode)
			{
				case TBrReportCode.BackupClientsReport: return "Backup Clients";
				case TBrReportCode.BackupTrendsReport: return "Backup Trends";
				case TBrReportCode.BillingBackupReport: return "Billing Backup";
				case TBrReportCode.ClientFallOffReport: return "Backup Activity Fall-Off";
				case TBrReportCode.ContinuousLoadReport: return "Load";
				case TBrReportCode.CurrentCapacity: return "Current Capacity";
				case TBrReportCode.CustomTabularReport: return "Flex Tabular Reporting";
				case TBrReportCode.DriveUtilizationDetailReport: return "Drive Utilization Details";
				case TBrReportCode.DriveUtilizationTrendReport: return "Peak Drive Utilization Trends";
				case TBrReportCode.LibraryResidency: return "Library Residency";
				case TBrReportCode.MediaTrends: return "Media Status Trends";
				case TBrReportCode.OrphansReport: return "Orphans";
				case TBrReportCode.SFReport: return "Backup Successes & Failures";
				case TBrReportCode.SlaDetailReport: return "SLA Compliance Detail";
				case TBrReportCode.SlaSummaryReport: return "SLA Compliance Summary";
				case TBrReportCode.SlaTrendsReport: return "SLA Compliance Trends";
				case TBrReportCode.OccupancyTrendReport: return "Occupancy Trends";
				case TBrReportCode.SystemThroughputReport: return "Server Throughput";
				case TBrReportCode.TroubleshootingReport: return "Backup Troubleshooting";
				case TBrReportCode.TsmPolicyConfiguration: return "TSM Current Policy Configuration";
				case TBrReportCode.TsmClientConfiguration: return "TSM Client Configuration";
				case TBrReportCode.NbuPolicyConfiguration: return "NBU Current Policy Configuration";
				case TBrReportCode.NbuClientConfiguration: return "NBU Client Configuration";
				// Reached by any code not listed above, including integers cast to the enum that
				// match no member.
				default: return "No Report Caption";
			}
		}
	}
}
