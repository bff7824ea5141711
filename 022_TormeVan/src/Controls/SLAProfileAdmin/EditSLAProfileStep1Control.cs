/*
 * First step of the add/edit SLA profile wizard, covering the name and description. On the first
 * activation it either builds a new profile with default values (add view) or fetches the existing
 * one by id. It then caches that profile, the backup day offset hour and the user error category
 * names in the wizard data container for the later steps. StoreDataToContainer writes the trimmed
 * name and the description back onto the cached object. ValidateValues, which the name validator
 * also runs, rejects an empty name or one already used by another profile.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using TormeVan.CommonUI;

namespace TormeVan.Controls.SLAProfileAdmin
{
    public partial class EditSLAProfileStep1Control : TormeVan.Base.SelrifenBaseWizardStepPageControl
    {
        protected Label Label1;
        protected TextBox tbName;
        protected CustomValidator nameValidator;
        protected Label Label2;
        protected TextBox tbDescription;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnStepActivated()
        {
            base.OnStepActivated();

            // Later activations skip this block, so the cached profile and the user's typed values
            // are not reset when the step is shown again.
            if (this.IsFirstActivation)
            {
                AppServer.DataContracts.SLAProfile slaProfile = null;
                
                if (this.viewName == "AddSLAProfileStep1View")
                {
                    slaProfile = new AppServer.DataContracts.SLAProfile();

                    // A new profile gets id -1 and an empty GUID, so it never matches a stored
                    // profile's id in ValidateValues. The zero-byte flag of 1 makes the next
                    // step's checkbox start checked.
                    slaProfile.slaprofile_id = -1;
                    slaProfile.slaprofile_guid = Guid.Empty;
                    slaProfile.onlyconsiderlastattempt = (byte)0;
                    slaProfile.zerobytefullissuccess = (byte)1;
                    slaProfile.maxdayssincebackup = 1;
                    slaProfile.frequencyenabled = true;
                }
                else
                {
                    int? profileIdNullable=GetFromInputParams("SlaProfileId");
                    int profileId = profileIdNullable.Value;
                    slaProfile = ClientExecutorHolder.Holder.Client.GetSLAProfileById(profileId);
                }

                // Every later step reads and updates this same object under "CachedSLAProfile";
                // the next step also reads "CachedUserErrorCategoryNames".
                WizardReference.SetDataToDataContainer("CachedSLAProfile", slaProfile);

                int backupDayOffsetHour = ClientExecutorHolder.Holder.Client.GetBackupDayOffsetHour();
                WizardReference.SetDataToDataContainer("CachedBackupHour", backupDayOffsetHour);

                Dictionary<int, string> cachedUserErrorCategoryNames = ClientExecutorHolder.Holder.Client.GetUserErrorCategories();
                WizardReference.SetDataToDataContainer("CachedUserErrorCategoryNames", cachedUserErrorCategoryNames);

                tbName.Text = slaProfile.slaprofilename;

                // Two fixed GUIDs lock fields: the first locks only the name, the second locks
                // both the name and the description.
                if (slaProfile.slaprofile_guid == new Guid("8DBF4911-9BB9-49E4-8BB8-1CCA7476B6F7"))
                {
                    tbName.Enabled = false;
                }
                else if (slaProfile.slaprofile_guid == new Guid("A4339E07-93FE-4B1C-9040-BFDC50666CA9"))
                {
                    tbName.Enabled = false;
                    tbDescription.Enabled = false;
                }

                tbDescription.Text = slaProfile.slaprofiledesc;
            }
        }

        public override void StoreDataToContainer()
        {
            AppServer.DataContracts.SLAProfile slaProfile = (AppServer.DataContracts.SLAProfile)WizardReference.GetDataFromDataContainer("CachedSLAProfile");

            // The name is trimmed, matching the trimmed lookup in ValidateValues, while the
            // description is stored exactly as typed.
            slaProfile.slaprofilename = tbName.Text.Trim();
            slaProfile.slaprofiledesc = tbDescription.Text;

            WizardReference.SetDataToDataContainer("CachedSLAProfile", slaProfile);
        }

        public override bool ValidateValues()
        {
            if (String.IsNullOrEmpty(tbName.Text.Trim()))
            {
                this.nameValidator.Text = Resources.Texts.InvalidName;
                return false;
            }
            
            // A null result means no profile has this trimmed name, so the name is free in both
            // views.
            AppServer.DataContracts.SLAProfile existingSlaProfile = ClientExecutorHolder.Holder.Client.GetSLAProfileByName(tbName.Text.Trim());
            if (existingSlaProfile == null)
            {
                return true;
            }
            
            if (viewName == "AddSLAProfileStep1View")
            {
                this.nameValidator.Text = Resources.Texts.ProfileAlreadyExists;
                return false;
            }

            //Edit Profile
            AppServer.DataContracts.SLAProfile currentSelectedProfile = (AppServer.DataContracts.SLAProfile)WizardReference.GetDataFromDataContainer("CachedSLAProfile");
            // When editing, a match is acceptable only if it is the same profile, so saving an
            // unchanged name passes. For example, editing id 7 named "Gold" finds id 7 and returns
            // true, but finding id 9 fails.
            if (existingSlaProfile.slaprofile_id != currentSelectedProfile.slaprofile_id)
            {
                this.nameValidator.Text = Resources.Texts.ProfileAlreadyExists;
                return false;
            }
            return true;
        }

        protected void nameValidator_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // The server-side validator result is simply the outcome of ValidateValues, which also
            // sets the message shown.
            args.IsValid = ValidateValues();
        }
    }
}
