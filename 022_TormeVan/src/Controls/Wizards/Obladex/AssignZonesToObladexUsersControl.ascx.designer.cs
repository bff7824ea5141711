using TormeVan.CommonUI;

namespace TormeVan.Controls.Wizards.Obladex
{
    public partial class AssignZonesToObladexUsersControl
    {
        protected global::System.Web.UI.WebControls.Label DescriptionLabel;

        protected global::System.Web.UI.WebControls.DropDownList ZoneTypes;

        protected global::System.Web.UI.WebControls.Button FilterButton;

        protected global::System.Web.UI.WebControls.TextBox FilterTextBox;

        protected global::System.Web.UI.WebControls.CheckBox SelectAll;

        protected global::System.Web.UI.WebControls.Label lblAssignedZonesHeader;

        protected global::System.Web.UI.WebControls.LinkButton ClearButton;

        protected global::System.Web.UI.WebControls.TreeView ZonesTreeView;

        protected PropertiesSelectedList SelectedZonesControl;
    }
}
