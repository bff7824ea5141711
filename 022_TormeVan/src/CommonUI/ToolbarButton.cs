using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace TormeVan.CommonUI
{
    /// <summary>
    /// The toolbar button of a view's server action: a link that hands the serialized action to the page's
    /// ToolbarButtonClick script (as ListCriteriaControl's edit link does). Shared actions go to the common
    /// holder, actions that need a selection (a Group condition) to the context holder, the others to the
    /// view's own actions, each as the holder's HTML (the views read and copy a holder's InnerHtml).
    /// </summary>
    public static class ToolbarButton
    {
        public static void CreateButtonFromServerAction(Page page, UMPConfig config, Action action,
            HtmlGenericControl actionsHolder, HtmlGenericControl contextActionsHolder, HtmlGenericControl commonActionsHolder,
            EButtonType buttonType)
        {
            if (action == null || actionsHolder == null)
                return;

            var link = new HtmlAnchor();
            link.HRef = "#";
            link.Attributes["class"] = buttonType == EButtonType.Vertical ? "toolbar-button vertical" : "toolbar-button horizontal";
            link.Attributes["data-action"] = action.Name;
            link.Attributes["onclick"] = GetClientReferenceFromServerButton(page, config, action) + "; return false;";
            if (!action.Enabled)
                link.Attributes["disabled"] = "disabled";
            // An action on the grid's chosen rows (its params' ViewField): the client script enables it only while rows of
            // the grid are ticked.
            else if (UMPConfigurationManager.IsActionContextDependent(action))
                link.Attributes["data-rows"] = "MasterTable";
            if (!string.IsNullOrEmpty(action.ImageNameNewDesign))
                link.Controls.Add(new HtmlImage { Src = page.ResolveUrl("~/images/" + action.ImageNameNewDesign), Alt = action.Title });
            link.Controls.Add(new LiteralControl(HttpUtility.HtmlEncode(!string.IsNullOrEmpty(action.TabLabel) ? action.TabLabel : action.Title)));

            HtmlGenericControl holder = actionsHolder;
            if (string.Equals(action.Category, "shared", System.StringComparison.OrdinalIgnoreCase) && commonActionsHolder != null)
                holder = commonActionsHolder;
            else if (!string.IsNullOrEmpty(action.Group) && contextActionsHolder != null)
                holder = contextActionsHolder;
            using (var writer = new System.IO.StringWriter())
            {
                link.RenderControl(new HtmlTextWriter(writer));
                holder.InnerHtml += writer.ToString();
            }
        }

        /// <summary>The script that runs the action as its button does, on the rows chosen in the view's report grid (MasterDetailJqGridControl's MasterTable).</summary>
        public static string GetClientReferenceFromServerButton(Page page, UMPConfig config, Action action)
        {
            return string.Format("window.top.ToolbarButtonClick(\"MasterTable\", \"{0}\", \"{1}\", null, \"False\", \"False\")",
                HttpUtility.JavaScriptStringEncode(action.Name), UMPConfigurationManager.SerializeAnAction(action));
        }
    }
}
