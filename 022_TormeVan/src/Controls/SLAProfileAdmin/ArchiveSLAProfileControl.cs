/*
 * Shows the confirmation text for archiving one SLA profile and archives it when the wizard
 * finishes. Page_Load reads the profile id and GUID from the wizard input parameters. For most
 * profiles it looks the profile up so the message can name it. For one hard-coded GUID it shows a
 * refusal and turns off the wizard's Finish button. InitializeData hooks the wizard's after-saving
 * event, and that handler sends the archive call with the same id.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using TormeVan.CommonUI;
using TormeVan.Controls.Wizards;
using AppServer.DataContracts;
using Resources;
using TormeVan.Base;

namespace TormeVan.Controls.SLAProfileAdmin
{
    public partial class ArchiveSLAProfileControl : SelrifenBaseWizardStepPageControl
    {
        protected Label lblConfirmationMessage;

        protected void Page_Load(object sender, EventArgs e)
        {
            int? profileId = GetFromInputParams("SlaProfileId");
            Guid slaProfileGuid = GetGuidFromInputParams("SlaProfileGuid");
            // The GUID is tested before the id is used, so for that profile no lookup happens and
            // Finish stays off.
            if (slaProfileGuid != new Guid("A4339E07-93FE-4B1C-9040-BFDC50666CA9"))
            {
                // SlaProfileId must be present on this path, because .Value on an empty int?
                // throws.
                int slaProfileId = profileId.Value;
                SLAProfile selectedSlaProfile = ClientExecutorHolder.Holder.Client.GetSLAProfileById(slaProfileId);
                //Archive confirmation text encoding
                lblConfirmationMessage.Text = String.Format(Texts.SLAProfile_Archive_Confirmation, HttpUtility.HtmlEncode(selectedSlaProfile.slaprofilename));
            }
            else
            {
                //Unassigned SLA profile cannot be archived
                lblConfirmationMessage.Text = Texts.UnableToArchiveUnassigned;
                WizardFX wizard = (WizardFX)WizardReference;
                wizard.FinishEnable = false;
            }
        }

        public override void InitializeData()
        {
            ((WizardFX)this.WizardReference).RunActionAfterSaving += new System.EventHandler<TormeVan.Controls.Wizards.RunActionAfterSavingEventArgs>(ArchiveSLAProfileConfirmationWizardStep_RunActionAfterSaving);
        }

        /// <summary>
        /// Runs after the wizard saves. It reads the id again from the input parameters instead of
        /// keeping it from Page_Load.
        /// </summary>
        protected void ArchiveSLAProfileConfirmationWizardStep_RunActionAfterSaving(object sender, TormeVan.Controls.Wizards.RunActionAfterSavingEventArgs e)
        {
            int? slaProfileId = GetFromInputParams("SlaProfileId");
            ClientExecutorHolder.Holder.Client.ArchiveSLAProfile(slaProfileId.Value);
        }
    }
}
