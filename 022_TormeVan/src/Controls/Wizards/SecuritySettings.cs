/*
 * Wizard step that takes an encryption key typed twice. On first activation the key panel is shown
 * only when the server's "ConfigurableEncryptionKey" parameter equals "TRUE", ignoring case.
 * ValidateValues requires the two boxes to match and, for a non-empty key, sends it to the server,
 * showing any returned message as the error. The error label is cleared on init and whenever the
 * confirmation text changes.
 */
#region Using Directives

using System;
using TormeVan.Base;
using TormeVan.CommonUI;

#endregion

namespace TormeVan.Controls.Wizards
{
    public class SecuritySettings : SelrifenBaseWizardStepPageControl
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl divEncryption;
        protected System.Web.UI.WebControls.Label               lblEncryptionKeyTab;
        protected System.Web.UI.WebControls.Literal             lblEncryptionKey;
        protected System.Web.UI.WebControls.TextBox             txtEncryptionKey;
        protected System.Web.UI.WebControls.Literal             lblConfirmEncryptionKey;
        protected System.Web.UI.WebControls.TextBox             txtConfirmEncryptionKey;
        protected System.Web.UI.WebControls.Label               lblEncryptionKeyError;

        protected override void OnPreRender(EventArgs e)
        {
            //Need this hack to keep the value after post back.
            //Controlling password control's value is not allowed for security reason
            txtEncryptionKey.Attributes.Add("value", txtEncryptionKey.Text);
            txtConfirmEncryptionKey.Attributes.Add("value", txtConfirmEncryptionKey.Text);
            base.OnPreRender(e);
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            lblEncryptionKeyError.Text = string.Empty;
            txtConfirmEncryptionKey.TextChanged += txtConfirmEncryptionKey_TextChanged;
        }

        protected override void OnStepActivated()
        {
            if (IsFirstActivation)
            {
                // Visibility is decided only once. Later activations keep whatever Visible value
                // the control already holds.
                divEncryption.Visible = string.Equals("TRUE", ClientExecutorHolder.Holder.Client.GetConfigParam("ConfigurableEncryptionKey", false), StringComparison.OrdinalIgnoreCase);
            }
        }

        void txtConfirmEncryptionKey_TextChanged(object sender, EventArgs e)
        {
            lblEncryptionKeyError.Text = string.Empty;
        }

        /// <summary>
        /// Validates that the encryption key matches its confirmation and applies it.
        /// </summary>
        /// <returns></returns>
        public override bool ValidateValues()
        {
            // An ordinal text comparison, so keys differing only in case fail. Two empty boxes
            // match and skip the server call, so a blank key passes.
            if (txtEncryptionKey.Text != txtConfirmEncryptionKey.Text)
            {
                lblEncryptionKeyError.Text = "Encrption key does not match confirm encryption key.";
                return false;
            }

            if (!string.IsNullOrEmpty(txtConfirmEncryptionKey.Text))
            {
                // A null or empty return means the key was accepted; any other text is shown as
                // the error and blocks the step.
                string result = ClientExecutorHolder.Holder.Client.SetEncryptionKey(txtEncryptionKey.Text);
                if (!string.IsNullOrEmpty(result))
                {
                    lblEncryptionKeyError.Text = result;
                    return false;
                }
            }
            return true;
        }
    }
}
