namespace TormeVan.Controls.Wizards
{
    public partial class PropertiesSelectedList
    {
        protected global::System.Web.UI.WebControls.Table SelectedItemsTable;
    }
}
