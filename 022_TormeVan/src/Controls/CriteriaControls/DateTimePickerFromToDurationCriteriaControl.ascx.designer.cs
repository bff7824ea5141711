// The controls of DateTimePickerFromToDurationCriteriaControl.ascx that the code-behind uses (its designer file was missing).
namespace TormeVan.Controls.CriteriaControls
{
    public partial class DateTimePickerFromToDurationCriteriaControl
    {
        protected global::System.Web.UI.WebControls.DropDownList DateOptions;
        protected global::System.Web.UI.WebControls.RadioButton rbFromTo;
        protected global::System.Web.UI.WebControls.RadioButton rbLastDays;
        protected global::System.Web.UI.WebControls.RadioButton rbLastHours;
        protected global::TormeVan.Common.DatePickerControl startDatePicker;
        protected global::TormeVan.Common.DatePickerControl endDatePicker;
        protected global::TormeVan.Common.SpinEditControl lastNDays;
        protected global::TormeVan.Common.SpinEditControl lastNHours;
        protected global::System.Web.UI.WebControls.CheckBox cbTimeEnable;
        protected global::System.Web.UI.WebControls.TextBox startHourEdit;
        protected global::System.Web.UI.WebControls.TextBox endHourEdit;
        protected global::System.Web.UI.WebControls.Label daysError;
        protected global::System.Web.UI.WebControls.Label hoursError;
        protected global::System.Web.UI.WebControls.Label fromToError;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl timeZoneContainer;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl customHourRangeContainer;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl lastNHoursContainer;
        protected global::System.Web.UI.WebControls.DropDownList TimeZone;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl backupServerTimeDisplay;
        protected global::System.Web.UI.WebControls.CheckBox cbDisplayInBackupServerTime;
    }
}
