using System;
using System.Web.UI;
using TormeVan.PelroRix;
using TormeVan.Common;
using TormeVan.CommonUI;

namespace TormeVan.Controls.Wizards
{
	public partial class EditCustomReportControl : Base.SelrifenBaseWizardStepPageControl
	{

		const string AlternateParameterName = "reportderivedtype_id";
		private CustomReportType _customReport;

		protected void Page_Load(object sender, EventArgs e)
		{
			LoadReport();
		}

		public override void StoreDataToContainer()
		{
			if (IsActive && _customReport != null)
			{
				SaveReport(_customReport);
			}
		}

		private void LoadReport()
		{
			int reportId = GetSavedReportId();

			//it is a customreport
			if (reportId == -1)
			{
				ReportName.Text = "";
				ReportSQL.Text = "";
				ReportColumns.Text = "";
				accessSettings.SelectedIndex = 0;
				((WizardFX)this.WizardReference).WizardHeader = "New custom report";
				this._customReport = new CustomReportType();
				return;
			}
			if (!SessionContainer.IsCustomReport(reportId))
			{
				((WizardFX)this.WizardReference).WizardHeader = "This is not a custom report. Selected action is allowed only for custom reports.";
				((WizardFX)this.WizardReference).SetFinishEnable(false);
				this.Visible = false;
				return;
			}
			CustomReportType savedReport = ClientExecutorHolder.Holder.Client.GetCustomReportTypeById(reportId);
			if (savedReport == null)
				return;
			var actionParamIntent = WizardReference.GetActionParameterByName("Intent");
			if (savedReport.customreporttype_sum_columns != null)
			{
				ReportColumns.Text = savedReport.customreporttype_sum_columns;
			}
			if (actionParamIntent == "Edit")
			{
				ReportName.Text = savedReport.customreporttype_name;
				ReportName.Enabled = false;
				ReportSQL.Text = savedReport.customreporttype_sql;
				accessSettings.SelectedIndex = savedReport.accessSettings;
				this._customReport = savedReport;
				SetHeader(savedReport.customreporttype_name);
			}
			else
			{
				CustomReportType newCustomReport = new CustomReportType();
				ReportName.Text = newCustomReport.customreporttype_name = "";
				ReportName.Enabled = true;
				ReportSQL.Text = newCustomReport.customreporttype_sql = savedReport.customreporttype_sql;
				accessSettings.SelectedIndex = newCustomReport.accessSettings = savedReport.accessSettings;
				((WizardFX)this.WizardReference).WizardHeader = "Create a copy of " + savedReport.customreporttype_name;
				this._customReport = newCustomReport;
			}
		}

		private void SaveReport(CustomReportType savedReport)
		{
			// An edited report's name box is disabled, so it isn't posted: the report keeps its name.
			savedReport.customreporttype_name = Request[ReportName.UniqueID] ?? savedReport.customreporttype_name;
			savedReport.customreporttype_sql = Request[ReportSQL.UniqueID];
			savedReport.customreporttype_sum_columns = Request[ReportColumns.UniqueID];

			// sometimes there appears to be more than one "\n" in the sql and we fail to insert it into db - this was painful to identify
			// this is a crude method of cleaning them up - and also assuming it is windows (\r\n)
			// 12/21/2010: case 174576
			savedReport.customreporttype_sql = savedReport.customreporttype_sql.Replace("\r\n", "\n");
			savedReport.customreporttype_sql = savedReport.customreporttype_sql.Replace("\n", "\r\n");
			savedReport.accessSettings = int.Parse(Request[accessSettings.UniqueID]);
			EDBResult status = ClientExecutorHolder.Holder.Client.SaveCustomReportType(savedReport, false).Value;

			if (status != EDBResult.OK)
			{
				throw new BaseUIException(Resources.Texts.Duplicate_Report_Name);
			}
		}

		/// <summary>
		///     Retrieves the id of the saved report stored in the parameters of the action
		/// </summary>
		/// <returns>
		///     the id of the saved report stored in the parameters of the action
		/// </returns>
		private int GetSavedReportId()
		{
			int reportId = -1;
			if (WizardReference.Params != null && WizardReference.Params.Count > 0)
			{
				int.TryParse(WizardReference.Params[0].Parameters[AlternateParameterName], out reportId);
			}
			return reportId;
		}

		/// <summary>
		///     Updates the wizard header with the name of the saved report
		/// </summary>
		/// <param name="savedreportName">name of the saved report</param>
		private void SetHeader(string savedreportName)
		{
			((WizardFX)this.WizardReference).WizardHeader = string.Format(Resources.Texts.Wizard_EditSavedReport_Header, savedreportName);
		}
	}
}
