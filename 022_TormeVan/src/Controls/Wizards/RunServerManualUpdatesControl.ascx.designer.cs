namespace TormeVan.Controls.Wizards {

    public partial class RunServerManualUpdatesControl {

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl CriteriaControlContainer;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl RunServerManualUpdatesContainer;

        protected global::System.Web.UI.WebControls.RadioButtonList DateRangeRadioButtonList;

        protected global::System.Web.UI.WebControls.Label lblTimeoutOverride;

        protected global::TormeVan.Common.SpinEditControl wneTimeoutOverride;

        protected global::System.Web.UI.WebControls.Label lblTimeoutOverrideEnd;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl customSettings;

        protected global::System.Web.UI.WebControls.CheckBox CBFromDateTimeEnable;

        protected global::TormeVan.Common.DatePickerControl startDatePicker;

        protected global::System.Web.UI.WebControls.CheckBox CBToDateTimeEnable;

        protected global::TormeVan.Common.DatePickerControl endDatePicker;

        protected global::System.Web.UI.WebControls.TextBox startTimeEdit;

        protected global::System.Web.UI.WebControls.TextBox endTimeEdit;

        protected global::System.Web.UI.WebControls.DropDownList timeZoneList;

        protected global::System.Web.UI.WebControls.TextBox errorMessage;
    }
}
