/*
 * Web page that registers a startup script calling the client-side CheckAwsMeterLicense function
 * on load, and shows the unsupported-browser message before rendering when the application
 * configuration rejects the browser.
 */
using System;
using System.Web;
using System.Web.UI.HtmlControls;
using TormeVan.Base;
using TormeVan.CommonUI;

namespace TormeVan
{
    public class AwsMeterExpired : BasePage
    {
        protected HtmlImage imgLogo;
        protected HtmlGenericControl unsupportedMsg;
        protected HtmlGenericControl meteringMsg;

        protected void Page_Load(object sender, EventArgs e)
        {

            ClientScript.RegisterStartupScript(GetType(), "Javascript", "Selrifen.AwsMeterLicense.CheckAwsMeterLicense(); ", true);

        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Visibility is only ever switched on here, so supported browsers keep whatever the
            // markup sets.
            if (!ApplicationConfiguration.isSupportedBrowser() )
            {
                unsupportedMsg.Visible = true;
            }
        }

    }
}
