namespace TormeVan.Controls
{
    public partial class EditSchedule
    {
        protected global::System.Web.UI.WebControls.Label lblName;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.Label lblWarningMessage;
        protected global::System.Web.UI.WebControls.CheckBox cbEnabled;
        protected global::System.Web.UI.WebControls.Literal ltTimezone;
        protected global::System.Web.UI.WebControls.DropDownList ddlTimezones;
        protected global::System.Web.UI.WebControls.Literal ltSettings;
        protected global::System.Web.UI.WebControls.RadioButton rMinutes;
        protected global::System.Web.UI.WebControls.RadioButton rDaily;
        protected global::System.Web.UI.WebControls.RadioButton rWeekly;
        protected global::System.Web.UI.WebControls.RadioButton rMonthly;
        protected global::System.Web.UI.WebControls.Panel Minutes;
        protected global::System.Web.UI.WebControls.Label lbMinutesCaption;
        protected global::System.Web.UI.WebControls.DropDownList ddlMinutes;
        protected global::System.Web.UI.WebControls.Label lbMinutes;
        protected global::System.Web.UI.WebControls.Panel Daily;
        protected global::System.Web.UI.WebControls.Label ltHourly;
        protected global::System.Web.UI.WebControls.CheckBoxList cblHours;
        protected global::System.Web.UI.WebControls.Panel Weekly;
        protected global::System.Web.UI.WebControls.Label ltWeekly;
        protected global::System.Web.UI.WebControls.CheckBoxList cblDayOfWeeks;
        protected global::System.Web.UI.WebControls.Panel Monthly;
        protected global::System.Web.UI.WebControls.Label ltMonthly;
        protected global::System.Web.UI.WebControls.RadioButton day;
        protected global::TormeVan.Common.SpinEditControl wneMonthlyDay;
        protected global::System.Web.UI.WebControls.Label lbSuffixDay;
        protected global::System.Web.UI.WebControls.RadioButton the;
        protected global::System.Web.UI.WebControls.DropDownList ddlMonthlyWeek;
        protected global::System.Web.UI.WebControls.DropDownList ddlMonthlyDayOfWeek;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::TormeVan.Common.SpinEditControl wneHours;
        protected global::TormeVan.Common.SpinEditControl wneMinutes;
    }
}
