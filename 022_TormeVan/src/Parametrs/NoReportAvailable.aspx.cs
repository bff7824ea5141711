/*
 * Code-behind for a page that shows a logo image and an unsupported-report message; its load
 * handler is empty, so the markup alone decides what renders.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using TormeVan.Common;
using TormeVan.Common.SessionHelper;
using TormeVan.CommonUI;
using TormeVan.PelroRix;

namespace TormeVan.Parametrs
{
    public class NoReportAvailable : Page
    {
        protected HtmlImage imgLogo;
        protected HtmlGenericControl unsupportedMsg;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
