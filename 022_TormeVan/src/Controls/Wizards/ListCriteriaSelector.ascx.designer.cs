namespace TormeVan.Controls.Wizards
{
    public partial class ListCriteriaSelector
    {
        protected global::System.Web.UI.WebControls.TextBox FilterTextBox;
        protected global::System.Web.UI.WebControls.Button FilterButton;
        protected global::System.Web.UI.WebControls.TextBox NamesTextBox;
        protected global::System.Web.UI.WebControls.Button ManualAddButton;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell trInNotIn;
        protected global::System.Web.UI.WebControls.RadioButton RadioButtonIn;
        protected global::System.Web.UI.WebControls.RadioButton RadioButtonNotIn;
        protected global::System.Web.UI.WebControls.CheckBox SelectAll;
        protected global::System.Web.UI.WebControls.LinkButton ClearButton;
        protected global::System.Web.UI.WebControls.Label applyRemindMessage;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden ScrollPos;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden ScrollElem;
        protected global::System.Web.UI.WebControls.GridView CriteriaListGridView;
        protected global::System.Web.UI.WebControls.Button ApplySelectionButton;
        protected global::TormeVan.Common.SelectedValuesList SelectedValuesList;
        protected global::System.Web.UI.WebControls.Label WarningMsgLabel;
        protected global::System.Web.UI.WebControls.HiddenField isDirty;
    }
}
