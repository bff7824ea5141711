/*
 * Runs an export through the Sf detail model. The constructor binds the model to this form, and
 * UpdateQueryCriteria keeps the criteria it receives. ExportReport by shared id pushes those
 * criteria into the model and loads detail data if none is present. It then switches the model to
 * HTML and waits for the formatted pass.
 */
using AlvaNix.Common;
using AlvaNix.BrData;
using AlvaNix.BrGlobals;
using AlvaNix.BrModels;

namespace PriveTec.BrGui
{
	public class TSfDetailPagesForm : TBrDateTimeDrilldownReportForm, ILegacyExportableReport, ICustomReportForm
	{
		private TBrSfDetailModel fv_moSfDetail = null;
		private IBrScalarQueryCriteriaData mv_brQueryCriteria = null;

		public TSfDetailPagesForm()
		{
			fv_moSfDetail = new TBrSfDetailModel(this);

			FormCreate();
		}

		protected void FormCreate()
		{
		}

		public override void UpdateQueryCriteria(IBrScalarQueryCriteriaData qc)
		{
			base.UpdateQueryCriteria(qc);
			mv_brQueryCriteria = qc;
		}

		/// <summary>
		/// UpdateQueryCriteria must have run first, because the stored criteria are dereferenced
		/// here to read the tree flag.
		/// </summary>
		public void ExportReport(int sharedReportId, string reportName)
		{
			fv_moSfDetail.SetControlLimits(true);
			fv_moSfDetail.SetQueryCriteria(mv_brQueryCriteria);
			// This first wait runs only when no detail is loaded yet; the second wait, after HTML
			// mode is set, renders that data.
			if (fv_moSfDetail.SfDetail == null)
				fv_moSfDetail.WaitUpdate();
			fv_moSfDetail.SetWritableData(fv_moSfDetail.SfDetail);
			// The tree layout is chosen only when the criteria carry an SfHtmlTree value.
			fv_moSfDetail.SetHtmlFormat(true, mv_brQueryCriteria.HasValue(TBrQueryCriteriaCode.SfHtmlTree));
			fv_moSfDetail.WaitUpdate();
		}

		public override TBrStoppableModel GetModel()
		{
			return fv_moSfDetail;
		}

		public override void ExportReport(string strReportPath, string strReportName)
		{
			throw new System.NotImplementedException(); // method or operation is not implemented;
		}

		protected override void ClearOldReport()
		{
		}

		protected override void RefreshReport()
		{
		}
	}
}
