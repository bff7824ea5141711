/*
 * Implements the first wizard step, which shows the introduction text from resources on each load;
 * restoring calls the base RestoreValues, storing defers to the base class, and InitializeData
 * does nothing.
 */
using Common;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using TormeVan.Base;

namespace TormeVan.Controls.Wizards
{
    /// <summary>
    /// Represents the first step of the wizards. Container isn't used.
    /// </summary>
    public class Intro : SelrifenBaseWizardStepPageControl
    {
        protected HtmlGenericControl lblIntro;

        protected void Page_Load(object sender, EventArgs e)
        {
            lblIntro.InnerHtml = Resources.Texts.Wizard_Intoduction_Text;
        }

        public override void RestoreDataFromContainer()
        {
            base.RestoreValues();
        }

        public override void StoreDataToContainer()
        {
            base.StoreDataToContainer();
        }

        public override void InitializeData()
        {

        }
    }
}
