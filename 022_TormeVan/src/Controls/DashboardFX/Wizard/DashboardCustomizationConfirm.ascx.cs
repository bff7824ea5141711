/*
 * Final wizard step for dashboard customization: when the wizard saves, it decides who receives
 * the changes and hands that to Settings.StoreChanges. OnInit sets the completion text, hooks the
 * wizard's RunActionAfterSaving event and binds every group name to the Roles list. OnLoad and
 * ApplyToRole_CheckedChanged keep the role items enabled only while ApplyToRole is checked.
 * ValidateValues blocks finishing until a target is chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using TormeVan.Controls.Wizards;
using TormeVan.Base;

namespace TormeVan.Controls.DashboardFX.Wizard
{
    public class DashboardCustomizationConfirm : DashboardCustomizationWizardStepPageControl, IStepNavigationAbilities
    {
        protected HtmlGenericControl lbCustomizationCompleted;
        protected HtmlTable AdminPanel;
        protected CheckBox ApplyToMe;
        protected CheckBox ApplyToRole;
        protected CheckBoxList Roles;
        protected Label ErrorMessage;

        /// <summary>
        /// This queries the client on every access and does not cache the result, so each use
        /// inside one request makes a fresh call.
        /// </summary>
        public bool IsAdmin
        {
            get
            {
                return CommonUI.ClientExecutorHolder.Holder.Client.IsAdmin();
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            lbCustomizationCompleted.InnerHtml =
                IsAdmin ? Resources.Texts.Wizard_DashboardCustomization_Completed_Admin : Resources.Texts.Wizard_DashboardCustomization_Completed;

            ((WizardFX)WizardReference).RunActionAfterSaving += new EventHandler<RunActionAfterSavingEventArgs>(DashboardCustomizationConfirm_RunActionAfterSaving);
            if (IsAdmin)
            {
                AdminPanel.Visible = true;
            }
            // The list is rebound on every init, not only on first load.
            Roles.DataSource = new System.Collections.Generic.List<string>(CommonUI.ClientExecutorHolder.Holder.Client.GetAllGroups().Select(g => g.Name));
            Roles.DataBind();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Items start disabled on each load unless the box is already checked; ApplyToRole_CheckedChanged
            // updates them after load when the box changes, because that event runs after OnLoad.
            if (!ApplyToRole.Checked) { foreach (ListItem item in Roles.Items) { item.Attributes.Add("disabled", "disabled"); } }
        }

        /// <summary>
        /// Later checks overwrite earlier ones: with both boxes unchecked the error is
        /// SpecifyTarget; with ApplyToRole checked and no role selected it is SelectRole; with any
        /// role selected the error is cleared and the base validation decides.
        /// </summary>
        public override bool ValidateValues()
        {
            string error = string.Empty;

            if (!ApplyToMe.Checked && !ApplyToRole.Checked)
            {
                error = Resources.Texts.Wizard_DashboardCustomization_SpecifyTarget;
            }
            if (ApplyToRole.Checked)
            {
                error = Resources.Texts.Wizard_DashboardCustomization_SelectRole;
                foreach (ListItem item in Roles.Items)
                {
                    if (item.Selected)
                    {
                        error = string.Empty;
                    }
                }
            }
            if (!string.IsNullOrEmpty(error))
            {
                ErrorMessage.Text = error;
                return false;
            }
            return base.ValidateValues();
        }

        /// <summary>
        /// A non-admin always stores for self only, with no groups. For an admin, self follows
        /// ApplyToMe, and groups holds the selected role values only when ApplyToRole is checked;
        /// otherwise null is passed instead of an empty array.
        /// </summary>
        protected void DashboardCustomizationConfirm_RunActionAfterSaving(object sender, RunActionAfterSavingEventArgs e)
        {
            bool self = true;
            List<string> groups = null;
            if (IsAdmin)
            {
                self = ApplyToMe.Checked;
                if (ApplyToRole.Checked)
                {
                    groups = new List<string>();
                    foreach (ListItem item in Roles.Items)
                    {
                        if (item.Selected)
                        {
                            groups.Add(item.Value);
                        }
                    }
                }
            }
            Settings.StoreChanges(self, (groups != null) ? groups.ToArray() : null, false, false, Session, Request);
        }

        #region IStepNavigationAbilities
        public bool StepIsEnabled(SelrifenBaseWizardStepPageControl activeStep)
        {
            return true;
        }

        public bool FinishIsEnabled()
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Both Roles.Enabled and each item's disabled attribute are set, so the server control
        /// state and the rendered items stay in step.
        /// </summary>
        protected void ApplyToRole_CheckedChanged(object sender, EventArgs e)
        {
            Roles.Enabled = ApplyToRole.Checked;
            foreach (ListItem item in Roles.Items)
            {
                if (ApplyToRole.Checked) { item.Attributes.Remove("disabled"); }
                else { item.Attributes.Add("disabled", "disabled"); }
            }
        }
    }
}
