namespace TormeVan.Controls.Wizards {

    public partial class ReAssignSavedReportOwnerControl {

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl CriteriaControlContainer;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ReAssignSavedReportOwnertContainer;

        protected global::System.Web.UI.WebControls.RadioButtonList accessSettings;

        protected global::System.Web.UI.WebControls.ListItem accessSettingsAsIs;

        protected global::System.Web.UI.WebControls.ListItem accessSettingsAdmin;

        protected global::System.Web.UI.WebControls.ListItem accessSettingsOperator;

        protected global::System.Web.UI.WebControls.ListItem accessSettingsAll;

        protected global::System.Web.UI.WebControls.ListItem accessSettingsPrivate;

        protected global::System.Web.UI.WebControls.ListBox OwnerList;

        protected global::System.Web.UI.WebControls.TextBox ErrorMessage;
    }
}
