namespace TormeVan.Controls
{
  public partial class ErrorMappingList
  {
    protected global::System.Web.UI.WebControls.Repeater UserErrorCategoriesContainer;
  }
}
