/*
 * Shows one of three containers according to the view name and starts a client-side app inside it.
 * Page_Load sets the visibility of the containers from feature switches. OnPreRender picks the
 * matching container's client ID and registers two scripts: a layout script for the surrounding
 * pane and a deferred SelrifenApp call with that ID. It then calls ReloadActions. Both methods
 * throw for any view name outside TargetViews.
 */
using System;
using System.Web.UI;
using TormeVan.PelroRix;
using TormeVan.Base;
using TormeVan.CommonUI;
using System.Web.UI.HtmlControls;

namespace TormeVan.Controls
{
  /// <summary>
  /// Control to provide edit for Selrifen Configuration.
  /// </summary>
  public partial class ProductRegistration : SelrifenBaseViewControl
    {
      #region Private Methods
      /// <summary>
      /// The view names this control accepts; both switch statements compare viewName against these
      /// constants.
      /// </summary>
      private static class TargetViews {
        public const string AdminSettings = "AdminGeneralSettingsView";
        public const string AdminTags = "TagAdmin";
        public const string Favorites = "FavoritesReport";
      }

      /// <summary>
      /// Only the known view names are valid. Any other view name throws. Each view shows its
      /// own container only when its feature switch is on.
      /// </summary>
      private void Page_Load(object sender, EventArgs e)
      {

        switch (viewName) {
          case TargetViews.AdminSettings:
            NewGeneralSettingsContainer.Visible = TormeVan.CommonUI.FeatureSwitchHelper.IsGeneralSettingsNewDesign;
            TagAdminContainer.Visible = false;
            break;
          case TargetViews.AdminTags:
            NewGeneralSettingsContainer.Visible = false;
            TagAdminContainer.Visible = TormeVan.CommonUI.FeatureSwitchHelper.IsFeatureSwitchEnabled("EnableNewTagManagmentOption");
            break;
          case TargetViews.Favorites:
            // FavoritesContainer's visibility is not set here; only the other two containers are
            // hidden.
            NewGeneralSettingsContainer.Visible = TagAdminContainer.Visible = false;
            break;
          default:
            throw new Exception("No container defined");
        }
      }

      protected override void OnPreRender(EventArgs e)
      {
        base.OnPreRender(e);

        var containerId = string.Empty;

        // After this switch, the layout script is registered under the fixed key
        // RightNavBarLayoutScript, so it is emitted once. It makes the east pane 70 wide,
        // resizable down to 35, and on each center resize it also resizes the first nested layout
        // container found.
        switch (viewName) {
          case TargetViews.AdminSettings:
            containerId = NewGeneralSettingsContainer.ClientID;
            break;
          case TargetViews.AdminTags:
            containerId = TagAdminContainer.ClientID;
            break;
          case TargetViews.Favorites:
            containerId = FavoritesContainer.ClientID;
            break;
          default:
            throw new Exception("No container defined");
        }

        // Set right pane setting
        System.Web.UI.ScriptManager.RegisterStartupScript( this,
                                                           GetType(),
                                                           "RightNavBarLayoutScript",
                                                           "$('#innerCenterPaneSelector').layout({" +
                                                           "    triggerEventsOnLoad: true," +
                                                           "    east__togglerContent_open: '&#8250;', " +
                                                           "    east__togglerContent_closed: '&#8249;'," +
                                                           "    east__resizable: true," +
                                                           "    east__size: 70," +
                                                           "    east__maxSize: 70," +
                                                           "    east__minSize: 35," +
                                                           "    center__onresize_end: function(){" +
                                                           "      var innerLayout = $('#innerCenterPaneSelector').find('.ui-layout-container:first');" +
                                                           "      if (innerLayout.length)" +
                                                           "        innerLayout.layout().resizeAll();" +
                                                           "    }" +
                                                           "});",
                                                           true);

        // A fresh Guid key means this registration is never deduplicated. The 1 ms setTimeout
        // defers SelrifenApp until the current script finishes, and passes it the chosen
        // container's client ID.
        System.Web.UI.ScriptManager.RegisterStartupScript( this,
                                                           GetType(),
                                                           Guid.NewGuid().ToString(),
                                                           string.Format("setTimeout(function() {{ SelrifenApp('{0}');}}, 1);", containerId),
                                                           true);

        // Called last, after both scripts are registered.
        ReloadActions();
      }
      #endregion
    }
}
