/*
 * Serves one wizard step for adding or editing a role. On first activation the intent is read from
 * the wizard's action parameters. For "Edit", the role id goes into view state and the name and
 * description fill the text boxes. On store, the text box values become a ZRoleEntity, which is
 * sent to the client as an add or an update depending on the intent.
 */
using System;
using TormeVan.Base;
using TormeVan.PelroRix;
using TormeVan.CommonUI;

namespace TormeVan.Controls.Wizards.Obladex
{
    public partial class ObladexRoleWizardControl : SelrifenBaseWizardStepPageControl
    {
        /// <summary>
        /// Returns 0 when view state holds no int under the key, such as before an edit has stored
        /// an id.
        /// </summary>
        private int _RoleId
        {
            get { return ViewState["_RoleId"] is int ? (int)ViewState["_RoleId"] : 0; }
            set { ViewState["_RoleId"] = value; }
        }
        private string _Intent
        {
            get { return ViewState["_Intent"] as string; }
            set { ViewState["_Intent"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnStepActivated()
        {
            if (!IsFirstActivation)
            {
                return;
            }

            if (IsFirstActivation)
            {
                _Intent = WizardReference.GetActionParameterByName("Intent");
            }

            if (_Intent == "Edit")
            {
                _RoleId = GetFromInputParams("role_id");
                var name = GetStringFromInputParams("RoleName", false);
                var description = GetStringFromInputParams("RoleDescription", true);
                txtRoleName.Text = name;
                txtRoleDescription.Text = description;
                lblTitle.Text = "Edit Role for Java Report Viewer";
            }
        }

        public override void StoreDataToContainer()
        {
            // Skipped while this step is not active; an intent other than "Add" or "Edit" also
            // sends nothing.
            if (!IsActive)
            {
                return;
            }

            var roleEntry = CreateAndFillRoleEntity();

            if (roleEntry != null)
            {
                if (_Intent == "Add")
                {
                    ClientExecutorHolder.Holder.Client.AddZRole(roleEntry);
                    return;
                }

                if (_Intent == "Edit")
                {
                    ClientExecutorHolder.Holder.Client.UpdateZRole(roleEntry);
                }
            }
        }

        private ZRoleEntity CreateAndFillRoleEntity()
        {
            var roleEntry = new ZRoleEntity();
            roleEntry.Name = txtRoleName.Text;
            roleEntry.Description = txtRoleDescription.Text;
            // Only an edit carries the id; an added role keeps the entity's default Id.
            if (_Intent == "Edit")
            {
                roleEntry.Id = _RoleId;
            }

            return roleEntry;
        }

    }
}
