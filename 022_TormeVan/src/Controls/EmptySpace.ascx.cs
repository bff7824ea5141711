/*
 * Declares a view control whose page-load handler is empty, so it adds no server-side behavior
 * beyond its base class.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using TormeVan.Base;

namespace TormeVan.Controls
{
    public partial class EmptySpace : SelrifenBaseViewControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
