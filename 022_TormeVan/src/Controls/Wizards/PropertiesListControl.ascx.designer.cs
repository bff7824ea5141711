namespace TormeVan.Controls.Wizards
{
	public partial class PropertiesListControl
	{
		protected global::System.Web.UI.WebControls.Label lblFindSLAProfile;

		protected global::System.Web.UI.WebControls.TextBox FilterTextBox;

		protected global::System.Web.UI.WebControls.Button FilterButton;

		protected global::System.Web.UI.WebControls.CheckBox SelectAll;

		protected global::System.Web.UI.WebControls.LinkButton ClearButton;

		protected global::System.Web.UI.WebControls.Literal ltHeader;

		protected global::System.Web.UI.HtmlControls.HtmlGenericControl ListCriteriaSelector_ScrollContainer;

		protected global::System.Web.UI.WebControls.CheckBoxList SourceListBox;

		protected PropertiesSelectedList SelectedPropertiesControl;
	}
}
