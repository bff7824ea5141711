/*
 * Export handlers take a form and its report item. Database handlers also accept a shared report
 * id, and file handlers accept a custom report item.
 */
using AlvaNix.BrData;
using PriveTec.BrGui;

namespace PriveTec.BrHtmGen
{
	public interface IReportExportHandler
	{
		void ExportReport(ICustomReportForm customReportForm, IBrCustomReportItem customReport);
	}

	public interface IDatabaseReportExportHandler : IReportExportHandler
	{
		void SetSharedReportId(int sharedReportId);
	}

	public interface IFileReportExportHandler : IReportExportHandler
	{
		void SetCustomReport(IBrCustomReportItem customReport);
	}
}
