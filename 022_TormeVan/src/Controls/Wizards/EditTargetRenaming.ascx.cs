using TormeVan.Base;
using TormeVan.CommonUI;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace TormeVan.Controls.Wizards
{
    public partial class EditTargetRenaming : SelrifenBaseWizardStepPageControl
    {
    }
    
}
