/*
 * Edits the outgoing-mail settings as one wizard step. On the first activation it fills the
 * controls from configuration, and on later activations it restores them from the wizard data
 * container. After the wizard saves, it writes each setting back through ConfigUtils. The mail
 * password never goes back to the page: the box shows a fixed mask, and the real value lives in a
 * per-window session password store under two keys, the text box ID and the class's type name.
 * StoreDataToContainer, SaveEmailSettings and the test-send handler all resolve the mask against
 * that store.
 */
using TormeVan.Base;
using TormeVan.CommonUI;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace TormeVan.Controls.Wizards
{
    /// <summary>
    /// Wizard step whose settings are kept in the wizard data container between activations and
    /// applied to configuration only from the after-saving event.
    /// </summary>
    public class GeneralEmailSettings : SelrifenBaseWizardStepPageControl
    {
        /// <summary>
        /// Data-container key for the dictionary built by GetEmailSettingsFromControls.
        /// </summary>
        private const string ConstEmailSettingsContainerName = "EmailSettingsContainer";
        /// <summary>
        /// Data-container key for the flag read and written by DataChanged.
        /// </summary>
        private const string ConstEmailSettingsContainerChangedName = "EmailSettingsChangedContainer";

        protected Label EmailSettingsTitle;
        protected Literal Literal9;
        protected TextBox txtMailServer;
        protected Literal Literal1;
        protected TextBox txtMailServerPort;
        protected Literal Literal2;
        protected CheckBox cbSendAnon;
        protected Literal Literal10;
        protected TextBox txtMailAccountName;
        protected Literal Literal3;
        protected Literal Literal11;
        protected TextBox txtMailPassword;
        protected Literal Literal12;
        protected TextBox txtSenderEmail;
        protected Label txtSenderEmailError;
        protected Literal Literal13;
        protected TextBox txtSenderName;
        protected CheckBox cbRequireSSL;
        protected CheckBox cbStartTLS;
        protected CheckBox cbEmailEnabled;
        protected Label ReportURLTitle;
        protected Literal ReportURL;
        protected TextBox txtReportURL;
        protected Label SendTestEmailTitle;
        protected Literal ToAddress;
        protected TextBox txtTestEmailRecipient;
        protected Button btnSendTestEmail;
        protected Label testSendEmailMessage;

        protected override void OnInit(EventArgs e)
        {
            // The base class runs first so WizardReference is available before the after-saving
            // handler is attached to it.
            base.OnInit(e);

            ((WizardFX)WizardReference).RunActionAfterSaving += new EventHandler<RunActionAfterSavingEventArgs>(OnRunActionAfterSaving);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Registered on every render with the final true, so ScriptManager wraps it in script
            // tags. On load it applies the rules once: for example, if configuration has both SSL
            // and StartTLS true, SSL stays checked and StartTLS is cleared, because the SSL check
            // runs first. It then binds the same rules as change handlers after each partial
            // postback ends, through PageRequestManager's endRequest.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "cbEmailEnabledChange",
                                                string.Format(@"if($('#{0}').is(':checked') ){{
                                                                   $('#{1}').prop('disabled', true);
                                                                   $('#{2}').prop('disabled', true);}}" +
                                                              @"if($('#{3}').is(':checked') ){{
                                                                   $('#{4}').prop('checked', false);}}" +
                                                              @"if($('#{4}').is(':checked') ){{
                                                                   $('#{3}').prop('checked', false);}}" +

                                                              @"Sys.WebForms.PageRequestManager.getInstance().add_endRequest(function(){{
                                                                   $('#{0}').on('change', function() {{
                                                                       if (this.checked){{
                                                                           $('#{1}').prop('disabled', true);
                                                                           $('#{2}').prop('disabled', true);
                                                                       }}else{{
                                                                           $('#{1}').removeAttr('disabled');
                                                                           $('#{2}').removeAttr('disabled');
                                                                       }}
                                                                   }});
                                                                   $('#{3}').on('change', function() {{
                                                                       if($('#{3}').is(':checked') ){{
                                                                           $('#{4}').prop('checked', false);
                                                                       }}
                                                                   }});
                                                                   $('#{4}').on('change', function() {{
                                                                       if($('#{4}').is(':checked') ){{
                                                                           $('#{3}').prop('checked', false);
                                                                       }}
                                                                   }});
                                                              }});",
                                                            cbSendAnon.ClientID,
                                                            txtMailAccountName.ClientID,
                                                            txtMailPassword.ClientID,
                                                            cbRequireSSL.ClientID,
                                                            cbStartTLS.ClientID),
                                                true);
        }

        protected override void OnStepActivated()
        {
            // The first activation starts from configuration, while later ones restore what
            // StoreDataToContainer left in the container.
            if (IsFirstActivation)
            {
                // A password held by an earlier opening of the wizard in this window is dropped.
                SessionContainer.PasswordStore((WizardReference as WizardFX).WindowGuid).Remove(txtMailPassword.ID);
                LoadEmailSettingsFromConfig();
                DataChanged = true; // Force email settings upload for user-supplied defaults
            }
            else
            {
                LoadEmailSettingsFromContainer();
            }

            // Selecting the whole field on focus lets typing replace the mask rather than append
            // to it.
            txtMailPassword.Attributes.Add("onfocus", "this.select()");
        }

        public override void StoreDataToContainer()
        {
            // Nothing is stored until something has set the flag, for example the first
            // activation.
            if (!DataChanged)
            {
                return;
            }
            var storePassword = SessionContainer.PasswordStore((WizardReference as WizardFX).WindowGuid);
            var emailSettings = GetEmailSettingsFromControls();

            var currentEmailPassword = emailSettings["EmailPassword"];

            // A mask means the user typed nothing new, so the type-name entry keeps its earlier
            // password. Any other value, including empty, replaces it.
            if (currentEmailPassword != "**********")
            {
                storePassword[this.GetType().ToString()] = currentEmailPassword;
            }

            // The dictionary stored here still holds the mask whenever the box was untouched.
            WizardReference.SetDataToDataContainer(ConstEmailSettingsContainerName, emailSettings);
        }

        /// <summary>
        /// Removes both password-store entries so the next opening of this window starts without a
        /// held password.
        /// </summary>
        public override void ClearDataContainer()
        {
            var storePassword = SessionContainer.PasswordStore((WizardReference as WizardFX).WindowGuid);
            storePassword.Remove(this.GetType().ToString());
            storePassword.Remove(txtMailPassword.ID);
        }

        /// <summary>
        /// Backed by the data container so the flag survives postbacks and step changes. A missing
        /// entry reads as false.
        /// </summary>
        private bool DataChanged
        {
            get
            {
                object changed = WizardReference.GetDataFromDataContainer(ConstEmailSettingsContainerChangedName);
                bool dataChanged;
                dataChanged = (changed != null) && Boolean.TryParse(changed.ToString(), out dataChanged);
                return dataChanged;
            }
            set { WizardReference.SetDataToDataContainer(ConstEmailSettingsContainerChangedName, value); }
        }

        private void LoadEmailSettingsFromConfig()
        {
            // Each text field takes the configuration value as is; only the port gets a fallback.
            txtMailServer.Text = ConfigUtils.GetConfigParam("EmailServer");
            string port = ConfigUtils.GetConfigParam("EmailPort");
            // An empty or missing port shows as 25.
            txtMailServerPort.Text = string.IsNullOrEmpty(port) ? "25" : port;
            txtMailAccountName.Text = ConfigUtils.GetConfigParam("EmailAccountName");
            // don't display encrypted password
            txtMailPassword.Attributes.Add("Value", "**********");

            txtSenderEmail.Text = ConfigUtils.GetConfigParam("EmailFromEmail");
            txtSenderName.Text = ConfigUtils.GetConfigParam("EmailFromName");
            txtReportURL.Text = ConfigUtils.GetConfigParam("EmailReportURL");
            txtTestEmailRecipient.Text = ConfigUtils.GetConfigParam("TestEmailRecipient");

            bool requireSSL;
            // A missing or unparseable value falls back to SSL on, StartTLS off and anonymous
            // sending off in the three blocks below.
            if (Boolean.TryParse(ConfigUtils.GetConfigParam("RequireSSL"), out requireSSL))
            {
                cbRequireSSL.Checked = requireSSL;
            }
            else
            {
                cbRequireSSL.Checked = true; //NOTE:  we are defaulting to true since this is typically what we want - set SSL = TRUE and StartTLS = FALSE
            }

            bool paramValue;
            if (Boolean.TryParse(ConfigUtils.GetConfigParam("StartTLS"), out paramValue))
            {
                cbStartTLS.Checked = paramValue;
            }
            else
            {
                cbStartTLS.Checked = false; //NOTE:  we are defaulting to false since this is typically what we want (it is for gmail,aol,icloud) - set SSL = TRUE and StartTLS = FALSE
            }

            if (Boolean.TryParse(ConfigUtils.GetConfigParam("EmailSendAnon"), out paramValue))
            {
                cbSendAnon.Checked = paramValue;
            }
            else
            {
                cbSendAnon.Checked = false; //NOTE:  we are defaulting to false since this is typically what we want 
            }

            // Unlike the settings above, this has no fallback. A value that Boolean.Parse can't
            // read throws.
            cbEmailEnabled.Checked = Boolean.Parse(ConfigUtils.GetConfigParam("LinkToSavedReport"));
        }

        private void LoadEmailSettingsFromContainer()
        {
            // Called on non-first activations. If StoreDataToContainer never stored a dictionary,
            // the controls keep whatever they already hold.
            var storePassword = SessionContainer.PasswordStore((WizardReference as WizardFX).WindowGuid);
            Dictionary<string, string> dataContainer = WizardReference.GetDataFromDataContainer(ConstEmailSettingsContainerName) as Dictionary<string, string>;
            if (dataContainer == null)
            {
                return;
            }
            // Clearing the held password entry makes GetEmailSettingsFromControls read the posted
            // text box value again.
            storePassword.Remove(txtMailPassword.ID);
            // The container's password, which may be the mask, becomes the value SaveEmailSettings
            // and the test send fall back to.
            storePassword[this.GetType().ToString()] = dataContainer["EmailPassword"];
            // The box is re-masked so the restored secret is not rendered into the page.
            txtMailPassword.Attributes.Add("Value", "**********");

            // On a postback the controls already carry the posted values, so only a fresh request
            // copies them from the container. The test recipient is not restored here.
            if (!IsPostBack)
            {
                txtMailServer.Text = dataContainer["EmailServer"];
                txtMailServerPort.Text = dataContainer["EmailPort"];
                txtMailAccountName.Text = dataContainer["EmailAccountName"];
                txtSenderEmail.Text = dataContainer["EmailFromEmail"];
                txtSenderName.Text = dataContainer["EmailFromName"];
                txtReportURL.Text = dataContainer["EmailReportURL"];
                cbEmailEnabled.Checked = Boolean.Parse(dataContainer["LinkToSavedReport"]);
                cbRequireSSL.Checked = Boolean.Parse(dataContainer["RequireSSL"]);
                cbStartTLS.Checked = Boolean.Parse(dataContainer["StartTLS"]);
                cbSendAnon.Checked = Boolean.Parse(dataContainer["EmailSendAnon"]);
                // Emptying the container means a later activation returns at the null check until
                // StoreDataToContainer fills it again.
                WizardReference.SetDataToDataContainer(ConstEmailSettingsContainerName, null);
            }
        }

        /// <summary>
        /// Raised by WizardFX after it saves. Configuration is written only when this step has
        /// flagged a change, and the view is then refreshed to show the saved state.
        /// </summary>
        private void OnRunActionAfterSaving(object sender, RunActionAfterSavingEventArgs e)
        {
            if (!DataChanged)
            {
                return;
            }
            SaveEmailSettings();
            WizardFX.RefreshView(this);
        }

        private void SaveEmailSettings()
        {
            // Each key of the dictionary is written to the configuration parameter of the same
            // name.
            var storePassword = SessionContainer.PasswordStore((WizardReference as WizardFX).WindowGuid);
            Dictionary<string, string> emailSettings = GetEmailSettingsFromControls();

            foreach (KeyValuePair<string, string> param in emailSettings)
            {
                if (param.Key == "EmailPassword")
                {
                    string password = "";
                    string storedPassword = null;
                    // The password to save comes from the type-name entry that
                    // StoreDataToContainer or LoadEmailSettingsFromContainer set.
                    if (storePassword.ContainsKey(this.GetType().ToString()))
                        storedPassword = storePassword[this.GetType().ToString()];

                    // The password is written only when a type-name entry exists. A mask in the
                    // field uses that entry, and any other text is saved as typed.
                    if (!(param.Value == "**********" && storedPassword == null))
                    {
                        if (storedPassword != null && param.Value == "**********")
                        {
                            password = storedPassword; //Saving stored password
                        }
                        else if (storedPassword != null && param.Value != "**********")
                        {
                            password = param.Value; //Saving new password
                        }

                        // This also skips a held entry that is itself the mask, as when the
                        // container restored a masked value, so the mask never reaches
                        // configuration.
                        if (!String.IsNullOrEmpty(password) && password != "**********")
                        {
                            ConfigUtils.UpdateConfigParam(param.Key, password, true);
                        }
                    }
                }
                else if (param.Key == "TestEmailRecipient")
                {
                    // Only save test email to config if it's valid,
                    // so that validation is not required for this field on Next/Save
                    var validAddress =
                        string.IsNullOrWhiteSpace(param.Value) ||
                        Regex.IsMatch(param.Value, @"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*");
                    // A blank or pattern-matching recipient is saved. Anything else is dropped
                    // silently, and the old configuration value stays.
                    if (validAddress)
                    {
                        ConfigUtils.UpdateConfigParam(param.Key, param.Value);
                    }
                }
                else
                {
                    // All remaining keys, including the Boolean flags as "True"/"False" text, are
                    // written unconditionally.
                    ConfigUtils.UpdateConfigParam(param.Key, param.Value);
                }
            }
        }

        public override bool ValidateValues()
        {
            bool emailSettingsValid = IsEmailSettingsValid();
            // The sender error is hidden again once the settings pass, so it reflects only the
            // latest check.
            txtSenderEmailError.Visible = !emailSettingsValid;
            return emailSettingsValid;
        }

        private bool IsEmailSettingsValid()
        {
            bool valid = true;

            // A sender address is required only when a mail server is set. For example, server
            // "smtp.host" with an empty sender fails, while an empty server passes whatever the
            // sender holds.
            if (!string.IsNullOrEmpty(txtMailServer.Text) && string.IsNullOrEmpty(txtSenderEmail.Text))
            {
                valid = false;
            }
            return valid;
        }

        private Dictionary<string, string> GetEmailSettingsFromControls()
        {
            //Hold the password in the server-side password store. We need such a hacky way - because we need to clear it, so we won't save it to the container on reload page
            var storePassword = SessionContainer.PasswordStore((WizardReference as WizardFX).WindowGuid);
            // Once an entry exists under the text box ID, it wins over the posted text. The
            // write-back below pins it, so later calls in the same window return the same value
            // until something removes the entry.
            string emailPassword = storePassword.ContainsKey(txtMailPassword.ID) ? storePassword[txtMailPassword.ID] : txtMailPassword.Text;
            storePassword[txtMailPassword.ID] = emailPassword; //If we are clearing the held entry, lets set it with old password
            // Keys match configuration parameter names, so SaveEmailSettings can pass them
            // straight to UpdateConfigParam.
            return new Dictionary<string, string> {
                {"TestEmailRecipient", txtTestEmailRecipient.Text},
                {"EmailServer", txtMailServer.Text},
                {"EmailPort", txtMailServerPort.Text},
                {"EmailAccountName", txtMailAccountName.Text},
                {"EmailPassword", emailPassword},
                {"EmailFromEmail", txtSenderEmail.Text},
                {"EmailFromName", txtSenderName.Text},
                {"EmailReportURL", txtReportURL.Text},
                {"LinkToSavedReport", cbEmailEnabled.Checked.ToString()},
                {"RequireSSL", cbRequireSSL.Checked.ToString()},
                {"StartTLS", cbStartTLS.Checked.ToString()},
                {"EmailSendAnon", cbSendAnon.Checked.ToString()}
            };
        }

        public void btnSendTestEmail_Click(object sender, EventArgs e)
        {
            //Store data to container - save last entered data,
            //because we wanna send those emails, but they still unsaved yet
            if (DataChanged)
            {
                // Refreshes the type-name password entry from the form first, so an unsaved
                // password typed in this step is the one tested.
                StoreDataToContainer();
            }

            Dictionary<string, string> emailSettings = GetEmailSettingsFromControls();
            try
            {
                // Get account password from either session container (current, unsaved changes) or config data
                string encryptedPassword = "";
                var storePassword = SessionContainer.PasswordStore((WizardReference as WizardFX).WindowGuid);
                if (storePassword.ContainsKey(this.GetType().ToString()))
                {
                    encryptedPassword = storePassword[this.GetType().ToString()];
                }
                // An empty or masked held value means the user typed nothing new, so the saved
                // configuration password is used instead.
                if (string.IsNullOrWhiteSpace(encryptedPassword) || encryptedPassword == "**********")
                {
                    encryptedPassword = ConfigUtils.GetConfigParam("EmailPassword",true);
                }
                var useSHA256 = FeatureSwitchHelper.IsFeatureSwitchEnabled("EnableSHA256Encryption");
                // The password is AES-encrypted with a key fetched from the client before it is
                // handed to the mail call. The feature switch selects the SHA-256 option.
                encryptedPassword = global::Common.Crypto.AESEncryption.Encrypt(encryptedPassword, ClientExecutorHolder.Holder.Client.GetEncryptionKey("911rem"), useSHA256);

                // Sends with the current, possibly unsaved, settings to the address in the test
                // box. Only an exception marks failure.
                ClientExecutorHolder.Holder.Client.MailTestEmailMessage(emailSettings["EmailServer"], "Selrifen Test Email", emailSettings["EmailPort"],
                                                                              emailSettings["EmailAccountName"], encryptedPassword, string.Format("Test email message sent from email server: {0} from Selrifen Administration UI by {1}.", emailSettings["EmailServer"], HttpContext.Current.User.Identity.Name),
                                                                              emailSettings["EmailFromEmail"], emailSettings["EmailFromName"], Convert.ToBoolean(emailSettings["RequireSSL"]), Convert.ToBoolean(emailSettings["StartTLS"]), Convert.ToBoolean(emailSettings["EmailSendAnon"]), txtTestEmailRecipient.Text,
                                                                              1, string.Empty, string.Empty, string.Empty);

                testSendEmailMessage.ForeColor = System.Drawing.Color.Green;
                testSendEmailMessage.Text = "Successfully sent test email.";
            }
            catch (Exception ex)
            {
                testSendEmailMessage.ForeColor = System.Drawing.Color.Red;
                // The exception text is HTML-encoded before it is shown in the label.
                testSendEmailMessage.Text = HttpUtility.HtmlEncode(ex.Message);
            }
        }
    }

}
