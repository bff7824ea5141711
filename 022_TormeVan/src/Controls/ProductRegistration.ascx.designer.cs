namespace TormeVan.Controls
{
  public partial class ProductRegistration
  {
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl NewGeneralSettingsContainer;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl TagAdminContainer;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl FavoritesContainer;
  }
}
