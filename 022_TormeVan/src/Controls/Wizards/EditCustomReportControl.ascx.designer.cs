namespace TormeVan.Controls.Wizards
{
	public partial class EditCustomReportControl
	{
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl CriteriaControlContainer;

		protected global::System.Web.UI.HtmlControls.HtmlGenericControl CustomReportContainer;

		protected global::System.Web.UI.WebControls.TextBox ReportName;

		protected global::System.Web.UI.WebControls.RadioButtonList accessSettings;

		protected global::System.Web.UI.WebControls.ListItem accessSettingsAdmin;

		protected global::System.Web.UI.WebControls.ListItem accessSettingsOperator;

		protected global::System.Web.UI.WebControls.ListItem accessSettingsAll;

		protected global::System.Web.UI.WebControls.TextBox ReportSQL;

		protected global::System.Web.UI.WebControls.TextBox ReportColumns;
	}
}
