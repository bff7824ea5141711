namespace TormeVan.Controls.Wizards
{
    public partial class WizardFX
    {
        protected global::System.Web.UI.WebControls.Label lblActiveStep;

        protected global::System.Web.UI.WebControls.Label lblSaveErrorMessage;

        protected global::System.Web.UI.HtmlControls.HtmlTableCell tdMain;

        protected global::System.Web.UI.WebControls.TextBox WindowGuidInput;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnActiveStep;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnGotoStep;

        protected global::System.Web.UI.WebControls.Button wibtnGotoStep;

        protected global::System.Web.UI.WebControls.Button wibtnFinish;

        protected global::System.Web.UI.WebControls.Button wibtnCancel;
    }
}
